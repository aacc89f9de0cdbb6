/*
 * Assigns a teacher, identified by a string TeacherID, to a subject-section row for the span from
 * SubjectStartDate to SubjectEndDate. The section id, both dates and SubjectStatus may each be
 * null.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class SubjectSectionTeacher
    {
        public int SubjectSectionTeacherID { get; set; }
        public Nullable<int> SubjectSectionID { get; set; }
        public string TeacherID { get; set; }
        public Nullable<System.DateTime> SubjectStartDate { get; set; }
        public Nullable<System.DateTime> SubjectEndDate { get; set; }
        public Nullable<bool> SubjectStatus { get; set; }
    }
}
