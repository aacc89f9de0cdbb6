/*
 * Calls the student service's Check operation over HTTP, with the name and school in the path and
 * the password in a JSON body. The service must return the student's JSON, school included, only
 * when the password matches a student user; any other case yields null.
 */
using System.Net.Http;
using System.Text;
using Xunit;

namespace TFS.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void CheckAnswersTheStudentWhoseNameAndPasswordMatch()
        {
            string student = Site.Unique("s");
            Site.AddUser(student, "pw", "STUDENT");
            var site = new Site();
            // the password comes in the POST body, not in the URL
            string json = site.Post("StudnetService.svc/Check/add/" + student + "/northside", Pass("pw"));
            Assert.Contains("\"StudentUserName\":\"" + student + "\"", json);
            Assert.Contains("\"StudentSchool\":\"northside\"", json);
            Assert.Equal("null", site.Post("StudnetService.svc/Check/sub/" + student + "/northside", Pass("wrong")));
            // Even the admin's correct password yields null, since the account is not a student.
            Assert.Equal("null", site.Post("StudnetService.svc/Check/sub/admin/northside", Pass("admin")));
            // A path that carries the password as an extra segment must not succeed.
            Assert.False(site.Client.GetAsync("StudnetService.svc/Check/add/" + student + "/pw/northside").Result.IsSuccessStatusCode);
        }

        /// <summary>
        /// The JSON is built by concatenation, so the password must hold no quote or backslash.
        /// </summary>
        static StringContent Pass(string pass)
        {
            return new StringContent("{\"pass\":\"" + pass + "\"}", Encoding.UTF8, "application/json");
        }
    }
}
