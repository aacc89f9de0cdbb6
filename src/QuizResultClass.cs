/*
 * Holds the totals for one quiz result in public fields, with no behavior.
 */
using System.Web;

namespace EADWebTeacherFacilitationSystem
{
    public class QuizResultClass
    {
        public int QuizCode;
        public int TotalQuestion;
        public int TotalSkippedQuestion;
        public int TotalCorrectOptions;
        public float percentage;
    }

}
