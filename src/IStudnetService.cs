/*
 * Declares a WCF REST contract with two JSON POST login checks for students. The username and
 * school come from the URL path, and the password is read from a wrapped JSON body. Both checks
 * return a StudentForService.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace EADWebTeacherFacilitationSystem
{
    // the password comes in the POST body, {"pass":"..."}, not in the URL
    [ServiceContract]
    public interface IStudnetService
    {
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/Check/add/{username}/{sch}", BodyStyle = WebMessageBodyStyle.WrappedRequest
  , RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        StudentForService CheckStudentLogin(string username, string pass,string sch);
        /// <summary>
        /// This route has the same shape as the one above.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/Check/sub/{username}/{sch}", BodyStyle = WebMessageBodyStyle.WrappedRequest
          , RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        StudentForService Check(string username, string pass, string sch);
    }
}
