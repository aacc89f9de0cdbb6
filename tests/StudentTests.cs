/*
 * Exercises the student area as a signed-in browser, with classes, announcements, assignments and
 * quiz rows set up straight in SQL. SignedIn makes a fresh teacher and student and signs the
 * student in. NewClass makes an active class owned by that teacher and enrols the student with the
 * given enrolment status. Pages are reached by following the links each page renders, so a missing
 * link fails the test. The tests check both the rendered HTML and the rows the site wrote.
 */
using System;
using System.Net;
using System.Net.Http;
using Xunit;

namespace TFS.Tests
{
    public class StudentTests
    {
        /// <summary>
        /// Both users get fresh names and password pw; the assert makes sure the student lands in
        /// the student area before the test goes on.
        /// </summary>
        static Site SignedIn(out int student, out int teacher, out string teacherName)
        {
            string name = Site.Unique("s");
            teacherName = Site.Unique("t");
            teacher = Site.AddUser(teacherName, "pw", "TEACHER");
            student = Site.AddUser(name, "pw", "STUDENT");
            var site = new Site();
            Assert.Equal("/Student", site.SignIn(name, "pw"));
            return site;
        }

        /// <summary>
        /// The status applies to the enrolment; the class itself is always inserted ACTIVE, and its
        /// id comes back through RETURNING.
        /// </summary>
        static int NewClass(string name, int teacher, int student, string status)
        {
            int id = (int)Site.Scalar("INSERT INTO class (classname, teacherid, status) VALUES ($1, $2, 'ACTIVE') RETURNING classid",
                name, teacher);
            Site.Scalar("INSERT INTO studentclass (classid, studentid, status) VALUES ($1, $2, $3)", id, student, status);
            return id;
        }

        // Index -> the class page.
        static string OpenClass(Site site, int cls)
        {
            return site.Get(Site.Match(site.Get("Student"), "href=\"/(Student/StartClass/" + cls + ")\""));
        }

        /// <summary>
        /// Follows the first Student link whose path starts with action. Action is a regex
        /// fragment, so callers escape '?', and '&amp;amp;' is turned back into '&amp;' because the
        /// href comes from HTML.
        /// </summary>
        static string Click(Site site, string page, string action)
        {
            return site.Get(Site.Match(page, "href=\"/(Student/" + action + "[^\"]*)\"").Replace("&amp;", "&"));
        }

        /// <summary>
        /// Reads a named input's value; the input must be written with name before value.
        /// </summary>
        static string Field(string page, string name)
        {
            return Site.Match(page, "name=\"" + name + "\" value=\"([^\"]*)\"");
        }

        /// <summary>
        /// Reads the response as raw bytes, so a downloaded file is compared exactly and not
        /// decoded as text.
        /// </summary>
        static byte[] Bytes(Site site, string path)
        {
            return site.Client.GetByteArrayAsync(path).Result;
        }

        [Fact]
        public void IndexListsActiveClassesWithTheirTeacher()
        {
            var site = SignedIn(out int student, out int teacher, out string teacherName);
            string a = Site.Unique("A"), b = Site.Unique("B"), blocked = Site.Unique("C");
            int ca = NewClass(a, teacher, student, "ACTIVE");
            NewClass(b, teacher, student, "ACTIVE");
            // An enrolment with status BLOCK must keep its class off the index.
            NewClass(blocked, teacher, student, "BLOCK");
            string index = site.Get("Student");
            Assert.Contains(">" + a + "</a>", index);
            Assert.Contains(">" + b + "</a>", index);
            Assert.Contains(teacherName, index);
            Assert.DoesNotContain(blocked, index);
            // The class page is reached through the index link and shows the class and its
            // teacher.
            string page = OpenClass(site, ca);
            Assert.Contains(a, page);
            Assert.Contains(teacherName, page);
        }

        [Fact]
        public void AnnouncementsAreListedNewestFirst()
        {
            var site = SignedIn(out int student, out int teacher, out _);
            int cls = NewClass(Site.Unique("A"), teacher, student, "ACTIVE");
            string older = Site.Unique("old"), newer = Site.Unique("new");
            // Both announcements go in one insert, the older first, so the order on the page must
            // come from the dates and not from insertion.
            Site.Scalar("INSERT INTO announcement (announcemnet, teacherid, date, classid) VALUES ($1, $3, now() - interval '1 day', $4), ($2, $3, now(), $4)",
                older, newer, teacher, cls);
            string page = OpenClass(site, cls);
            // another student opens a class of his own meanwhile
            var other = SignedIn(out int student2, out int teacher2, out _);
            OpenClass(other, NewClass(Site.Unique("B"), teacher2, student2, "ACTIVE"));
            page = Click(site, page, "ViewAllAnnouncement");
            // InRange from 0 to the older text's position holds only if the newer text is found
            // and comes before it.
            Assert.InRange(page.IndexOf(newer), 0, page.IndexOf(older));
        }

        [Fact]
        public void ProfileEditKeepsSignIn()
        {
            var site = SignedIn(out _, out _, out _);
            string form = Click(site, site.Get("Student"), "EditInfo");
            string name = Site.Match(form, "User name: ([^<]+)<");
            string email = Site.Unique("e") + "@x.org";
            // the profile changes no role or state, whatever is posted
            site.Post("Student/SaveEditInfo", ("Id", Field(form, "Id")), ("Designation", "ADMIN"), ("State", "BLOCK"),
                ("Password", "pw2"), ("EmailID", email), ("PhoneNo", "555"), ("Address", "Street 1"));
            // The save redirects back to the student index.
            Assert.Equal("/Student", site.LastResponse.RequestMessage.RequestUri.AbsolutePath);
            var again = new Site();
            // A new sign-in with the new password shows that the posted ADMIN role and BLOCK state
            // were not stored.
            Assert.Equal("/Student", again.SignIn(name, "pw2"));
            string saved = again.Get("Student/EditInfo");
            Assert.Contains(email, saved);
            Assert.Contains("Street 1", saved);
        }

        [Fact]
        public void UploadedAssignmentComesBackByteForByte()
        {
            var site = SignedIn(out int student, out int teacher, out _);
            int cls = NewClass(Site.Unique("A"), teacher, student, "ACTIVE");
            string title = Site.Unique("Asg");
            Site.Scalar("INSERT INTO teacherassignment (assignmnetname, assignmnetnote, classid, announceddate, duedate) VALUES ($1, 'note', $2, now(), now())",
                title, cls);
            string list = Click(site, OpenClass(site, cls), "ViewAllAssignment");
            string path = Site.Match(list, "href=\"/(Student/AsignmentDetail/\\d+)\">" + title);
            string detail = site.Get(path);
            var bytes = new byte[1500];
            new Random().NextBytes(bytes);
            string assignment = Field(detail, "AsignmentID");
            // The Referrer is set to the detail page, and the loop checks that each save redirects
            // back to it.
            site.Client.DefaultRequestHeaders.Referrer = new Uri(Site.Url + path);
            // first as a browser sends "no file chosen": an empty part, which is no attachment
            MultipartFormDataContent Form(byte[] content, string type, string fileName) => new MultipartFormDataContent
            {
                { new StringContent(assignment), "AsignmentID" },
                { new StringContent(Field(detail, "classID")), "classID" },
                Site.FilePart(content, type, fileName)
            };
            // The empty part is posted first and the PDF second; both redirect, yet only one row
            // marked YES may result.
            foreach (var (content, type, fileName) in new[] { (new byte[0], "application/octet-stream", ""), (bytes, "application/pdf", "work.pdf") })
            {
                site.Post("Student/Save", Form(content, type, fileName));
                Assert.Equal("/" + path, site.LastResponse.RequestMessage.RequestUri.AbsolutePath);
            }
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM studentassignmnet WHERE asignmnetid = $1 AND studentid = $2 AND studentattachment = 'YES'",
                int.Parse(assignment), student));
            // The download link is read from the detail page fetched before the upload.
            string link = Site.Match(detail, "href=\"/(Student/GetFile[^\"]*)\"").Replace("&amp;", "&");
            // The link names the student through usID and must return exactly the random bytes
            // uploaded.
            Assert.Contains("usID=" + student, link);
            Assert.Equal(bytes, Bytes(site, link));
            // no other student gets the file; a type that is no document or image is refused
            var other = SignedIn(out _, out _, out _);
            other.Get("Student/StartClass/" + cls);
            // Another student gets 403 for the same link even after opening the class page.
            Assert.Equal(HttpStatusCode.Forbidden, other.Client.GetAsync(link).Result.StatusCode);
            // A text/aspx part maps to no allowed extension, so the save answers 400.
            Assert.Equal(HttpStatusCode.BadRequest, site.Client.PostAsync("Student/Save", Form(bytes, "text/aspx", "x.aspx")).Result.StatusCode);
        }

        [Fact]
        public void QuizOfThreeGivesTotalsAndStoredMark()
        {
            var site = SignedIn(out int student, out int teacher, out _);
            int cls = NewClass(Site.Unique("A"), teacher, student, "ACTIVE");
            // The test sets quizid itself, so a random id from the upper range keeps clashes with
            // earlier runs unlikely.
            int quiz = new Random().Next(100000000, int.MaxValue);
            // Three questions, each with option1 as the correct text.
            for (int i = 0; i < 3; i++)
            {
                Site.Scalar("INSERT INTO quiz (quizid, classid, question, option1, option2, option3, option4, correctoption) VALUES ($1, $2, 'q', 'right', 'wrong', 'x', 'y', 'right')",
                    quiz, cls);
            }
            string page = Click(site, OpenClass(site, cls), "StartQuiz\\?queID=" + quiz);
            // a quiz left after its first answer starts again from the first question
            site.Post("Student/NextQuestion", ("correctOpt", "right"));
            page = site.Get("Student/StartQuiz?queID=" + quiz);
            // Answers right, then wrong, then posts no answer; each page must still offer the
            // option checked, with x standing for the skipped turn.
            foreach (string answer in new[] { "right", "wrong", null })
            {
                Assert.Contains("name=\"correctOpt\" value=\"" + (answer ?? "x") + "\"", page);
                string action = Site.Match(page, "action=\"/(Student/NextQuestion)\"");
                page = answer == null ? site.Post(action) : site.Post(action, ("correctOpt", answer));
            }
            // One right out of three, one skipped: 100 / 3 shows as 33%.
            Assert.Contains("Correct: 1<", page);
            Assert.Contains("Skipped: 1<", page);
            Assert.Contains("Percentage: 33%", page);
            // The stored mark is the count of right answers, 1, read back as an int.
            Assert.Equal(1, Site.Scalar("SELECT studentmarks FROM quizstudent WHERE studentid = $1 AND quizid = $2", student, quiz));
            // The results page must list the quiz id with the mark 1.
            Assert.Contains("<td>" + quiz + "</td><td>1</td>", Click(site, page, "ViewResult"));
        }
    }
}
