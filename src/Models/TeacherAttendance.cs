/*
 * Attendance mark for a teacher's lecture time, keyed by SubjectTeacherSectionID. Attendance is a
 * free-form string.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class TeacherAttendance
    {
        public int TeacherAttendanceID { get; set; }
        public Nullable<int> SubjectTeacherSectionID { get; set; }
        public Nullable<System.DateTime> LectureDateTime { get; set; }
        public string Attendance { get; set; }
    }
}
