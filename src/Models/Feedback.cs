/*
 * Feedback row holding the sender's name and email, a subject and the comment text. Index caches
 * every row in session.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Feedback
    {
        public int FeedbackId { get; set; }
        public string PersonName { get; set; }
        public string PersonEmail { get; set; }
        public string FeedbackSubject { get; set; }
        public string Comment { get; set; }
    }
}
