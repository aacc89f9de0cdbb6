/*
 * Subject row with an integer id and a name, whereas Subject uses a string id.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class SubjectN
    {
        public int SubjectID { get; set; }
        public string SubjectName { get; set; }
    }
}
