/*
 * Ties a subject to a section for a session year. SubjectID and SectionID are stored as strings,
 * and Status is a nullable flag.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class SubjectSection
    {
        public int SubjectSectionID { get; set; }
        public string SubjectID { get; set; }
        public string SectionID { get; set; }
        public string SessionYear { get; set; }
        public Nullable<bool> Status { get; set; }
    }
}
