/*
 * Faculty member row with a name, designation, description and four social-profile id strings.
 * TeacherSystemController.Index loads every row into session under "faculty".
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Faculty
    {
        public int FacultyId { get; set; }
        public string FacultyDesignation { get; set; }
        public string FacultyDescription { get; set; }
        public string FacebookID { get; set; }
        public string GooglePlusID { get; set; }
        public string TwitterID { get; set; }
        public string InstagramID { get; set; }
        public string FacultyName { get; set; }
    }
}
