/*
 * Plain data class for an announcement row, holding its text, a teacher id, a class id and an
 * optional date.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class Announcement
    {
        public int AnnouncementID { get; set; }
        public string Announcemnet { get; set; }
        public int teacherID { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public int ClassID { get; set; }
    }
}
