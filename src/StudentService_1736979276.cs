using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
namespace EADWebTeacherFacilitationSystem {
    /// <summary>
    /// Only the properties marked DataMember are serialized.
    /// </summary>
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
        /// This initial value keeps its trailing space, but getCar always overwrites Make.
        /// </summary>
        private String carMake = "Honda ";
    }
    public class StudentService : IStudentService {
        public string getStudentName() {
            return "sam";
        }
        private Car getCar(string id) {
            Car car = new Car();
            // Any id other than exactly "1", including an empty one, gets the 2013 car.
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
            // Only an exact, case-sensitive match returns the requested car. Any other password
            // still succeeds but returns car "1" instead of an error.
            if (password.Equals("PASSWORD_PLACEHOLDER")) {
                return getCar(id);
            } else {
                return getCar("1");
            }
        }
    }
    [ServiceContract]
    public interface IStudentService {
        [WebGet(UriTemplate = "/getStudentName")]
        string getStudentName();

        [WebGet(UriTemplate = "/CarPool/xml/{id}",
           ResponseFormat = WebMessageFormat.Xml)]
        Car GetCarXml(string id);
        
        /// <summary>
        /// Both id and password are taken from path segments of the request URL.
        /// </summary>
        [WebGet(UriTemplate = "/CarPool/json/{id}/{password}",
           ResponseFormat = WebMessageFormat.Json)]
        Car GetCarJSON(string id,string password);

    }
}
