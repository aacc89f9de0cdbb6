/*
 * Submission row linking a student to an assignment through AsignmnetID. It holds an attachment
 * string, a free-text Status and an optional submittedDate.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class StudentAssignmnet
    {
        public int Id { get; set; }
        public int AsignmnetID { get; set; }
        public int StudentID { get; set; }
        public string StudentAttachment { get; set; }
        public string Status { get; set; }
        public Nullable<System.DateTime> submittedDate { get; set; }
    }
}
