/*
 * Plain data holder for an employee record, laid out like Clerk but with its own address property
 * names. Both dates and Status are nullable and may be absent.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class Employee
    {
        public int EmployeeID { get; set; }
        public string EmployeeName { get; set; }
        public string FatherName { get; set; }
        public string CurrentAddressEmployee { get; set; }
        public string CNIC { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public Nullable<System.DateTime> JoiningDate { get; set; }
        public Nullable<bool> Status { get; set; }
        public string Email { get; set; }
        public string PermanentAddressEmployee { get; set; }
    }
}
