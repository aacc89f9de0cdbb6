/*
 * CheckStudentLogin finds an active student by name and verifies the password hash. It then maps
 * that row to a StudentForService, or returns null when nothing matches. Check forwards to it, and
 * one service instance serves every call with a fresh entity context each time.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using System.ServiceModel.Web;
using System.Transactions;
using System.Web.UI.HtmlControls;
using EADWebTeacherFacilitationSystem.Models;
namespace EADWebTeacherFacilitationSystem
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class StudnetService : IStudnetService
    {
        public StudentForService CheckStudentLogin(string username, string pass, string sch)
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            User user = null;
            // the operation may run on a thread where Mono's WCF left an ambient transaction (see Global.asax.cs)
            using (new TransactionScope(TransactionScopeOption.Suppress))
            {
                // The database filters by name, role and state, then ToList brings those rows into
                // memory. In memory, PasswordHash.Verify, which the query provider can't
                // translate, picks the first row whose hash matches.
                user = ent.Users.Where(x => x.NameID == username && x.Designation == "STUDENT" && x.State == "ACTIVE")
                    .ToList().FirstOrDefault(x => PasswordHash.Verify(pass, x.Password));
            }
            if (user == null)
            {
                return null;
            }
            StudentForService objStudent = new StudentForService();
            objStudent.StudentName = user.NameID;
            objStudent.StudentPassword = user.Password;
            objStudent.StudentUserName = user.NameID;
            // The school is taken from the URL, not from the user row.
            objStudent.StudentSchool = sch;
            return objStudent;
        }
        public StudentForService Check(string username, string pass, string sch)
        {
            return CheckStudentLogin(username, pass, sch);
        }
    }

}
