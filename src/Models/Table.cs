/*
 * Holds the same two properties as Section: an int id and a name.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Table
    {
        public int SectionID { get; set; }
        public string SectionName { get; set; }
    }
}
