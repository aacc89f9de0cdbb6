/*
 * Row joining a student id to a subject-section id. Both ids and the status flag are nullable.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class StudentSubjectSection
    {
        public int StudentSubjectSectionID { get; set; }
        public Nullable<int> StudentID { get; set; }
        public Nullable<int> SubjectSectionID { get; set; }
        public Nullable<bool> status { get; set; }
    }
}
