/*
 * Plain data class for a diary entry: a note with an optional date and an optional subject-section
 * id.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    using System;
    
    public class Diary
    {
        public int DiaryID { get; set; }
        public Nullable<int> SubjectSectionID { get; set; }
        public Nullable<System.DateTime> DiaryDate { get; set; }
        public string DiaryNote { get; set; }
    }
}
