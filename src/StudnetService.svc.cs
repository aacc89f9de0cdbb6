using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using System.ServiceModel.Web;
using System.Web.UI.HtmlControls;
namespace EADWebTeacherFacilitationSystem
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class StudnetService : IStudnetService
    {
        public StudentForService CheckStudentLogin(string username, string pass, string sch)
        {
            StudentForService objStudent = new StudentForService();
            objStudent.StudentName = "sam";
            objStudent.StudentPassword = "<password>";
            objStudent.StudentUserName = "sam";
            objStudent.StudentSchool = "northfield";
            return objStudent;
        }
        public StudentForService Check(string username, string pass, string sch)
        {
            StudentForService objStudent = new StudentForService();
            objStudent.StudentName = "sam";
            objStudent.StudentPassword = "<password>";
            objStudent.StudentUserName = "sam";
            objStudent.StudentSchool = "northfield";
            return objStudent;
        }
    }

}
