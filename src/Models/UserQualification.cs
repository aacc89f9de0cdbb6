/*
 * One degree record for a user, keyed by DegreeId. Year, grade, roll number and percentage are all
 * kept as strings, so no numeric checks apply at this level.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class UserQualification
    {
        public int DegreeId { get; set; }
        public Nullable<int> UserId { get; set; }
        public string DegreeName { get; set; }
        public string DegreeInstituteName { get; set; }
        public string DegreeYear { get; set; }
        public string DegreeGrade { get; set; }
        public string DegreeRollNo { get; set; }
        public string DegreePercentage { get; set; }
    }
}
