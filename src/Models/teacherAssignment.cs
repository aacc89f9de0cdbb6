/*
 * Assignment posted to a class, keyed by AsignmentID. It holds a name, a note, an attachment
 * string and optional announce and due dates.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class teacherAssignment
    {
        public int AsignmentID { get; set; }
        public string AssignmnetName { get; set; }
        public string AssignmnetNote { get; set; }
        public int classID { get; set; }
        public string teacherAttachmnet { get; set; }
        public Nullable<System.DateTime> AnnouncedDate { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
    }
}
