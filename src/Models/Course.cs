/*
 * A row of the course table; duration, timings and fee are kept as free text, not as numbers or
 * dates.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Course
    {
        public int CourseId { get; set; }
        public string CourseTitle { get; set; }
        public string CourseDescription { get; set; }
        public string CourseInstructor { get; set; }
        public string ClassTimings { get; set; }
        public string CourseDuration { get; set; }
        public string CourseFee { get; set; }
    }
}
