/*
 * Subject row keyed by a string id, with its name and level also held as strings.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Subject
    {
        public string SubjectId { get; set; }
        public string SubjectName { get; set; }
        public string SubjectLevel { get; set; }
    }
}
