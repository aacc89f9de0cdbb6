/*
 * Serves a fixed student name and car records over a WCF REST interface. The XML GET and JSON POST
 * operations both build their car through the private getCar lookup. The JSON route first checks a
 * password and otherwise answers with an HTTP 401 fault.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
namespace EADWebTeacherFacilitationSystem {
    [DataContract]
    public class Car {
        private int year;
        [DataMember]
        public int Year {
            get { return year; }
            set { year = value; }
        }
        [DataMember]
        public string Make {
            get { return carMake; }
            set { carMake = value; }
        }
        /// <summary>
        /// getCar always sets Make, so this initial value is replaced in every returned car.
        /// </summary>
        private String carMake = "Honda ";
    }
    public class StudentService : IStudentService {
        public string getStudentName() {
            return "sam";
        }
        private Car getCar(string id) {
            Car car = new Car();
            // The string == operator compares values ordinally: only exactly "1" gives the 2012
            // car, and any other id, including null, falls to the 2013 car.
            if (id == "1") {
                car.Year = 2012;
                car.Make = "Honda";
            } else {
                car.Year = 2013;
                car.Make = "pata Nahi";
            }
            return car;
        }
        public Car GetCarXml(string id) {
            return getCar(id);
        }
        public Car GetCarJSON(string id,string password) {
            // Only an exact, case-sensitive match returns the requested car; any other password is refused.
            if (password.Equals("PASSWORD_PLACEHOLDER")) {
                return getCar(id);
            } else {
                // WebFaultException makes the response carry status 401 instead of a serialized
                // car.
                throw new WebFaultException(HttpStatusCode.Unauthorized);
            }
        }
    }
    [ServiceContract]
    public interface IStudentService {
        [OperationContract]
        [WebGet(UriTemplate = "/getStudentName")]
        string getStudentName();

        /// <summary>
        /// The {id} path segment binds to the string id parameter unconverted.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/CarPool/xml/{id}",
           ResponseFormat = WebMessageFormat.Xml)]
        Car GetCarXml(string id);
        
        /// <summary>
        /// The id is taken from the request URL, the password from the POST body: {"password":"..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/CarPool/json/{id}", BodyStyle = WebMessageBodyStyle.WrappedRequest,
           RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Car GetCarJSON(string id,string password);

    }
}
