/*
 * Phone number string attached to a user through a nullable UserId.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class UserPhone
    {
        public int UserPhoneId { get; set; }
        public Nullable<int> UserId { get; set; }
        public string Phone { get; set; }
    }
}
