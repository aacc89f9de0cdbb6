/*
 * Student record with identity, address and contact fields. It records AdmissionDate where Teacher
 * and Clerk record JoiningDate, and its dates and Status are nullable.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class Student
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string CurrentAddressUser { get; set; }
        public string CNIC { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public Nullable<System.DateTime> AdmissionDate { get; set; }
        public Nullable<bool> Status { get; set; }
        public string Email { get; set; }
        public string PermanentAddressUser { get; set; }
    }
}
