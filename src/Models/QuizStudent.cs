/*
 * Holds one student's result on one quiz. StudentMarks is nullable, so a row can exist without
 * marks.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class QuizStudent
    {
        public int Id { get; set; }
        public int QuizID { get; set; }
        public int StudentID { get; set; }
        public Nullable<int> StudentMarks { get; set; }
    }
}
