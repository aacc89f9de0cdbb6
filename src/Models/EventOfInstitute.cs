/*
 * Event row with a title, description, location and optional date. WebsiteController lists these
 * rows and looks one up by EventId.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class EventOfInstitute
    {
        public int EventId { get; set; }
        public string EventTitle { get; set; }
        public string EventDescription { get; set; }
        public Nullable<System.DateTime> EventDate { get; set; }
        public string EventLocation { get; set; }
    }
}
