/*
 * Exercises the teacher pages end to end through `Site` sessions. Each test signs in a fresh
 * teacher and creates classes, students and content through the pages' own links and forms. It
 * checks the results in the rendered HTML, with SQL queries through `Site.Scalar`, and for
 * assignments in the files on disk. Several tests open a second teacher session to show that one
 * teacher's class choice, questions and announcements stay apart from another's. Links are found
 * with regexes over the HTML and then followed, so a test fails if an expected link is not
 * rendered.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace TFS.Tests
{
    public class TeacherTests
    {
        /// <summary>
        /// Adds a user with the TEACHER role and signs it in, asserting the redirect to /Teacher;
        /// returns the signed-in session and passes the new user's id back through `id`.
        /// </summary>
        static Site Teacher(out int id)
        {
            string name = Site.Unique("t");
            id = Site.AddUser(name, "pw", "TEACHER");
            var site = new Site();
            Assert.Equal("/Teacher", site.SignIn(name, "pw"));
            return site;
        }

        /// <summary>
        /// Posts a new class under a name from `Site.Unique` and returns that name, since callers
        /// look the class up by name in later URLs and queries.
        /// </summary>
        static string NewClass(Site site)
        {
            string name = Site.Unique("c");
            site.Post("Teacher/AddClass", ("ClassName", name));
            return name;
        }

        /// <summary>
        /// Adds a student user, renders the enrol page for `cName` and follows that student's
        /// AddStudentClass3 link; the link must be on the page or `Site.Match` finds nothing, so
        /// the student is enrolled only through the page for that class.
        /// </summary>
        static int Enrol(Site site, string cName)
        {
            int id = Site.AddUser(Site.Unique("s"), "pw", "STUDENT");
            string page = site.Get("Teacher/AddStudentInClass?cName=" + cName);
            site.Get(Site.Match(page, "href=\"/(Teacher/AddStudentClass3/" + id + ")\""));
            return id;
        }

        /// <summary>
        /// Collects every hidden input's name and value from an edit form and appends `fields`
        /// after them. For example, a form with a hidden id of 7 plus ("question", "y") gives
        /// [("id", "7"), ("question", "y")]. The regex needs the type attribute directly before the
        /// name attribute in the markup.
        /// </summary>
        static (string, string)[] Hidden(string page, params (string, string)[] fields)
        {
            return Regex.Matches(page, "hidden\" name=\"(\\w+)\" value=\"([^\"]*)\"")
                .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Concat(fields).ToArray();
        }

        /// <summary>
        /// The closing quote in each Contains check stops a shorter name from matching a longer
        /// link, so "AddStudent" is not satisfied by "/Teacher/AddStudentInClass\"".
        /// </summary>
        [Fact]
        public void IndexLinksEveryPageAndAClassBelongsToTheTeacher()
        {
            var site = Teacher(out int id);
            string index = site.Get("Teacher");
            foreach (var page in new[] { "AddNewClass", "AddStudent", "ViewAllStudent", "AddStudentInClass", "BlockStudent2",
                "ActivateStudent2", "AddQuiz", "ViewAllQuiz", "PostAnnouncement", "ViewAllAnnouncement", "AddAssignment" })
            {
                Assert.Contains("/Teacher/" + page + "\"", index);
            }
            string cName = NewClass(site);
            // The new class must be stored ACTIVE with this teacher's user id as its teacherid.
            Assert.Equal(id, Site.Scalar("SELECT teacherid FROM class WHERE classname = $1 AND status = 'ACTIVE'", cName));
        }

        [Fact]
        public void StudentAddedByTheTeacherIsListedAndCanSignIn()
        {
            var site = Teacher(out _);
            string name = Site.Unique("s");
            site.Post("Teacher/AddNewStudent", ("name", name), ("password", "pw"), ("email", "e@x.org"), ("phone", "1"), ("address", "a"));
            Assert.Contains(name, site.Get("Teacher/ViewAllStudent"));
            // The stored password must differ from the plain "pw" that was posted.
            Assert.NotEqual("pw", Site.Scalar("SELECT password FROM \"user\" WHERE nameid = $1", name));
            // A fresh, signed-out session shows that the new student can sign in and is redirected
            // to /Student.
            Assert.Equal("/Student", new Site().SignIn(name, "pw"));
        }

        [Fact]
        public void EnrolledStudentIsActiveInTheClass()
        {
            var site = Teacher(out _);
            string cName = NewClass(site);
            int id = Site.AddUser(Site.Unique("s"), "pw", "STUDENT");
            // This page is rendered for cName before the second teacher acts, so its enrol link is
            // followed afterwards.
            string page = site.Get("Teacher/AddStudentInClass?cName=" + cName);
            // another teacher opens a class of his own meanwhile
            var other = Teacher(out _);
            other.Get("Teacher/AddStudentInClass?cName=" + NewClass(other));
            // The enrolment must still land in cName, so the class chosen by opening the page
            // cannot be state that another teacher's session overwrites.
            site.Get(Site.Match(page, "href=\"/(Teacher/AddStudentClass3/" + id + ")\""));
            // Once enrolled, the student's add link no longer appears on the enrol page, and a
            // block link appears on the BlockStudent2 page for the class.
            Assert.DoesNotContain("AddStudentClass3/" + id + "\"", site.Get("Teacher/AddStudentInClass?cName=" + cName));
            Assert.Contains("BlockStudent3/" + id + "\"", site.Get("Teacher/BlockStudent2?cName=" + cName));
        }

        [Fact]
        public void StudentIsBlockedInAClassAndActivatedAgain()
        {
            var site = Teacher(out _);
            string cName = NewClass(site);
            int id = Enrol(site, cName);
            string page = site.Get("Teacher/BlockStudent2?cName=" + cName);
            // Each step follows a link taken from the page just returned: first block the student,
            // then reactivate through the ActivateStudent2 list.
            page = site.Get(Site.Match(page, "href=\"/(Teacher/BlockStudent3/" + id + ")\""));
            page = site.Get("Teacher/ActivateStudent2?cName=" + cName);
            page = site.Get(Site.Match(page, "href=\"/(Teacher/ActivateStudnet3/" + id + ")\""));
            // After reactivation the student drops off the activate list and is back on the block
            // list.
            Assert.DoesNotContain("ActivateStudnet3/" + id + "\"", page);
            Assert.Contains("BlockStudent3/" + id + "\"", site.Get("Teacher/BlockStudent2?cName=" + cName));
        }

        [Fact]
        public void QuizQuestionsAreAddedEditedAndDeleted()
        {
            var site = Teacher(out _);
            string cName = NewClass(site);
            string q = Site.Unique("q");
            // Both questions share these option fields with "b" as the correct option, and only
            // the question text differs.
            var options = new[] { ("quizID", "1"), ("option1", "a"), ("option2", "b"), ("option3", "c"), ("option4", "d"), ("correctOption", "b") };
            foreach (var n in new[] { "1", "2" })
            {
                site.Post("Teacher/AddQuestion", options.Append(("cName", cName)).Append(("question", q + n)).ToArray());
            }
            string list = site.Get("Teacher/ViewAllQuiz");
            // (?s) lets .*? run across lines; being lazy, it takes the first EditQuestion link
            // after the text q + "1<".
            string form = site.Get(Site.Match(list, "(?s)" + q + "1<.*?href=\"/(Teacher/EditQuestion/\\d+)\""));
            var other = Teacher(out _);
            // A second teacher posting the same hidden fields must get 404, so the edit is refused
            // to anyone but the question's teacher.
            Assert.Equal(HttpStatusCode.NotFound, other.Client.PostAsync("Teacher/SaveEditQuestion", Site.Form(Hidden(form, ("question", "y")))).Result.StatusCode);
            // The response to the save is the question list, which is reused to find the renamed
            // question's delete link.
            list = site.Post("Teacher/SaveEditQuestion", Hidden(form, options.Append(("question", q + "x")).ToArray()));
            // The trailing "<" anchors the text at the end of its cell, so q + "1" is not matched
            // inside a longer string.
            Assert.DoesNotContain(q + "1<", list);
            list = site.Get(Site.Match(list, "(?s)" + q + "x<.*?href=\"/(Teacher/DeleteQuestion/\\d+)\""));
            Assert.DoesNotContain(q + "x<", list);
            Assert.Contains(q + "2<", list);
            // Of the two questions, which both had "b" correct, only q + "2" remains in this
            // class.
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM quiz NATURAL JOIN class WHERE classname = $1 AND correctoption = 'b'", cName));
        }

        [Fact]
        public void AnnouncementIsPostedEditedAndDeleted()
        {
            var site = Teacher(out int id);
            string cName = NewClass(site);
            string text = Site.Unique("n");
            // "Announcemnet" is the form field name that the page expects.
            site.Post("Teacher/AddAnnouncement", ("cName", cName), ("Announcemnet", text));
            string list = site.Get("Teacher/ViewAllAnnouncement");
            string form = site.Get(Site.Match(list, "(?s)" + text + "<.*?href=\"/(Teacher/EditAnnouncement/\\d+)\""));
            list = site.Post("Teacher/SaveEditAnnouncement", Hidden(form, ("Announcemnet", text + "x")));
            // another teacher can neither change nor delete it
            var other = Teacher(out _);
            Assert.Equal(HttpStatusCode.NotFound, other.Client.PostAsync("Teacher/SaveEditAnnouncement", Site.Form(Hidden(form, ("Announcemnet", "y")))).Result.StatusCode);
            // The delete link taken from the owner's list must also give the second teacher a 404.
            Assert.Equal(HttpStatusCode.NotFound, other.Client.GetAsync(Site.Match(list, "(?s)" + text + "x<.*?href=\"/(Teacher/DeleteAnnouncement/\\d+)\"")).Result.StatusCode);
            // The edited row still belongs to this teacher's class and has a date set.
            Assert.Equal(id, Site.Scalar("SELECT teacherid FROM announcement NATURAL JOIN class WHERE announcemnet = $1 AND classname = $2 AND date IS NOT NULL", text + "x", cName));
            list = site.Get(Site.Match(list, "(?s)" + text + "x<.*?href=\"/(Teacher/DeleteAnnouncement/\\d+)\""));
            Assert.DoesNotContain(text, list);
        }

        /// <summary>
        /// Builds the multipart body for PostAssignment: four text fields followed by one file
        /// part. The due date 2030-01-31 is what the query further down matches.
        /// </summary>
        static MultipartFormDataContent Assignment(string cName, string name, byte[] bytes, string type, string fileName)
        {
            var form = new MultipartFormDataContent();
            foreach (var (key, value) in new[] { ("cName", cName), ("AssignmnetName", name), ("AssignmnetNote", "note"), ("DueDate", "2030-01-31") })
            {
                form.Add(new StringContent(value), key);
            }
            form.Add(Site.FilePart(bytes, type, fileName));
            return form;
        }

        [Fact]
        public void AssignmentIsPostedWithItsFile()
        {
            var site = Teacher(out int id);
            string cName = NewClass(site);
            string name = Site.Unique("a");
            // "no file chosen" in a browser sends an empty part: no attachment
            site.Post("Teacher/PostAssignment", Assignment(cName, name + "0", new byte[0], "application/octet-stream", ""));
            var two = Assignment(cName, name, Encoding.UTF8.GetBytes("hw"), "text/plain", "hw.txt");
            // A second file part is added to the same post, so one assignment carries two files.
            two.Add(Site.FilePart(Encoding.UTF8.GetBytes("hw2"), "text/plain", "hw2.txt"));
            site.Post("Teacher/PostAssignment", two);
            int classId = (int)Site.Scalar("SELECT classid FROM class WHERE classname = $1", cName);
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM teacherassignment WHERE assignmnetname = $1 AND classid = $2 AND teacherattachmnet IS NULL", name + "0", classId));
            // The row with both files has teacherattachmnet 'YES', and its asignmentid names the
            // folder the files are stored in.
            object aId = Site.Scalar("SELECT asignmentid FROM teacherassignment WHERE assignmnetname = $1 AND classid = $2 AND teacherattachmnet = 'YES' AND duedate = '2030-01-31'", name, classId);
            // both files of the same type are kept
            Assert.Equal(2, Directory.GetFiles("/Assignment/Class-" + classId + "/Asignment-" + aId).Length);
            // the file is found where the student pages read assignment files
            var student = new Site();
            string studentName = Site.Unique("s");
            Site.AddUser(studentName, "pw", "STUDENT");
            student.SignIn(studentName, "pw");
            // The student session opens the class before asking for the file.
            student.Get("Student/StartClass/" + classId);
            // usID is the teacher's id, and the body must be the first file's text "hw".
            Assert.Equal("hw", student.Get("Student/GetFile?asID=" + aId + "&usID=" + id));
        }
    }
}
