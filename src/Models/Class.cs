/*
 * A row of the class table; TeacherID holds the user id of the teacher who owns the class.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Class
    {
        public int ClassID { get; set; }
        public string ClassName { get; set; }
        public int TeacherID { get; set; }
        public string Status { get; set; }
    }
}
