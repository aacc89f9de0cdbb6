/*
 * Id and name pair for a group, which GroupSubject.GroupID refers to.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Group
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }
}
