/*
 * Pairs a class code and name with its teacher's ID and name.
 */
using System.Web;

namespace EADWebTeacherFacilitationSystem
{
    public class StudentClassesClass
    {
        public int ClassCode;
        public string ClassName;
        public int TeacherID;
        public string TeacherName;
    }
}
