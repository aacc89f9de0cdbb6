/*
 * Plain data holder for a clerk record with identity, address and contact fields. DOB, JoiningDate
 * and Status are nullable, so a missing value reads as null rather than as a default.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class Clerk
    {
        public int ClerkID { get; set; }
        public string ClerkName { get; set; }
        public string FatherName { get; set; }
        public string CurrentAddressClerk { get; set; }
        public string CNIC { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public Nullable<System.DateTime> JoiningDate { get; set; }
        public Nullable<bool> Status { get; set; }
        public string Email { get; set; }
        public string PermanentAddressUser { get; set; }
    }
}
