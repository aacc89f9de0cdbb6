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
            string json = site.Get("StudnetService.svc/Check/add/" + student + "/pw/northside");
            Assert.Contains("\"StudentUserName\":\"" + student + "\"", json);
            Assert.Contains("\"StudentSchool\":\"northside\"", json);
            Assert.Equal("null", site.Get("StudnetService.svc/Check/sub/" + student + "/wrong/northside"));
            Assert.Equal("null", site.Get("StudnetService.svc/Check/sub/admin/admin/northside"));
        }
    }
}
