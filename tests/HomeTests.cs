/*
 * Checks the public home page and the sign-in form. Rows inserted with SQL must show on the home
 * page. Each role's sign-in must land in its own area, and a wrong password or a BLOCK state must
 * leave the user on the sign-in page.
 */
using Xunit;

namespace TFS.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomePageShowsContentFromTheDatabase()
        {
            string title = Site.Unique("About");
            string news = Site.Unique("News");
            Site.Scalar("INSERT INTO about (title, description) VALUES ($1, 'about text')", title);
            Site.Scalar("INSERT INTO news (newstitle, newsdescription, newsdate) VALUES ($1, 'text', now())", news);
            // A news row with an empty title is added too, and the page must still render with it
            // present.
            Site.Scalar("INSERT INTO news (newstitle, newsdescription, newsdate) VALUES ('', 'untitled', now())");
            string page = new Site().Get("");
            Assert.Contains(title, page);
            Assert.Contains(news, page);
        }

        [Fact]
        public void SignInSendsEachRoleToItsArea()
        {
            string teacher = Site.Unique("t");
            string student = Site.Unique("s");
            Site.AddUser(teacher, "pw", "TEACHER");
            Site.AddUser(student, "pw", "STUDENT");
            Assert.Equal("/Admin", new Site().SignIn("admin", "admin"));
            Assert.Equal("/Teacher", new Site().SignIn(teacher, "pw"));
            Assert.Equal("/Student", new Site().SignIn(student, "pw"));
        }

        [Fact]
        public void WrongPasswordOrBlockedUserShowsTheSignInPageAgain()
        {
            string student = Site.Unique("s");
            int id = Site.AddUser(student, "pw", "STUDENT");
            var site = new Site();
            // A wrong password returns the sign-in page.
            Assert.Equal("/TeacherSystem/LogIn", site.SignIn(student, "wrong"));
            Site.Scalar("UPDATE \"user\" SET state = 'BLOCK' WHERE id = $1", id);
            // After the state is set to BLOCK in the database, even the right password on the same
            // client returns the sign-in page.
            Assert.Equal("/TeacherSystem/LogIn", site.SignIn(student, "pw"));
        }
    }
}
