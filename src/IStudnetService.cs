using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace EADWebTeacherFacilitationSystem
{
    [ServiceContract]
    public interface IStudnetService
    {
        [OperationContract]
        [WebGet(UriTemplate = "/Check/add/{username}/{pass}/{sch}"
  , ResponseFormat = WebMessageFormat.Json)]
        StudentForService CheckStudentLogin(string username, string pass,string sch);
        [OperationContract]
        [WebGet(UriTemplate = "/Check/sub/{username}/{pass}/{sch}"
          , ResponseFormat = WebMessageFormat.Json)]
        StudentForService Check(string username, string pass, string sch);
    }
}
