/*
 * Attendance mark for a lecture time, tied to a StudentSubjectSection row. The attendance value is
 * a free string.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class StudentAttendance
    {
        public int StudentAttendenceID { get; set; }
        public Nullable<int> StudentSubjectSectionID { get; set; }
        public Nullable<System.DateTime> LectureDateTime { get; set; }
        public string attendance { get; set; }
    }
}
