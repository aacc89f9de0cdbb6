/*
 * A row of the news table; NewsDate is nullable, so an item may carry no date.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;

    public class News
    {
        public int NewsId { get; set; }
        public string NewsTitle { get; set; }
        public string NewsDescription { get; set; }
        public Nullable<System.DateTime> NewsDate { get; set; }
    }
}
