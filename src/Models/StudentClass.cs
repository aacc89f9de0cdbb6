/*
 * Links a student to a class with a status string. UserRepositry creates and updates these rows.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class StudentClass
    {
        public int Id { get; set; }
        public int ClassID { get; set; }
        public int StudentID { get; set; }
        public string Status { get; set; }
    }
}
