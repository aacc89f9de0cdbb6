/*
 * One question of a quiz: rows sharing quizID make up one quiz for a class, and correctOption
 * holds the text of the right option, not its number.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Quiz
    {
        public int questionID { get; set; }
        public int quizID { get; set; }
        public int classID { get; set; }
        public string question { get; set; }
        public string option1 { get; set; }
        public string option2 { get; set; }
        public string option3 { get; set; }
        public string option4 { get; set; }
        public string correctOption { get; set; }
    }
}
