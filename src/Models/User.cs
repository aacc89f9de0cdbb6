/*
 * A row of the user table: NameID is the sign-in name, Password the stored hash string, and a
 * State of BLOCK stops sign-in.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class User
    {
        public int Id { get; set; }
        public string NameID { get; set; }
        public string Password { get; set; }
        public string Designation { get; set; }
        public string State { get; set; }
        public string EmailID { get; set; }
        public string PhoneNo { get; set; }
        public string Address { get; set; }
    }
}
