/*
 * Link row pairing a group id with a subject id. Either id may be null.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class GroupSubject
    {
        public int GroupSubjectID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public Nullable<int> SubjectID { get; set; }
    }
}
