/*
 * Id and name pair for a section, with no other fields or behaviour.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Section
    {
        public int SectionID { get; set; }
        public string SectionName { get; set; }
    }
}
