/*
 * Drives the admin area end to end through a signed-in Site, then checks the effects with direct
 * SQL on the same database. Helpers build the shared fixtures: NewUser posts the multipart
 * add-user form and reads back the generated name id, Teacher returns the newest teacher id, and
 * Section links a new level, subject and section and returns the subject-section id. Names come
 * from Site.Unique, so rows left by earlier runs do not collide. Ids are read with max(...), which
 * holds only because the tests never run at once.
 */
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace TFS.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// Each call makes a new client with its own cookie container, signed in as the admin
        /// account.
        /// </summary>
        static Site Admin()
        {
            var site = new Site();
            site.SignIn("admin", "admin");
            return site;
        }

        /// <summary>
        /// Posts the form as multipart data, as the page sends it, and reads the generated sign-in
        /// name from the "User: " text of the result page.
        /// </summary>
        static string NewUser(Site a, string name, string designation)
        {
            var form = new MultipartFormDataContent();
            foreach (string f in ("name=" + name + "&designation=" + designation + "&DOB=2000-01-01&password=pw&DOJ=2026-01-01").Split('&'))
            {
                // Each pair is split on '=', so no value may hold '&' or '='; the Unique names
                // used here hold neither.
                form.Add(new StringContent(f.Split('=')[1]), f.Split('=')[0]);
            }
            return Site.Match(a.Post("Admin/AddNewUser", form), "User: (\\w+)");
        }

        /// <summary>
        /// The teacher row takes its user's id, so max(teacherid) right after the add is the new
        /// teacher, returned as a string for form fields.
        /// </summary>
        static string Teacher(Site a, string name)
        {
            NewUser(a, name, "Teacher");
            return Site.Scalar("SELECT max(teacherid) FROM teacher") + "";
        }

        static (string, string, string, int) Section(Site a)
        {
            string lev = Site.Unique("lev"), sub = Site.Unique("sub"), sec = Site.Unique("sec");
            a.Post("Admin/addLevelNameToDb", ("lev", lev));
            a.Post("Admin/addSubjectNameToDb", ("sub", sub));
            a.Post("Admin/addSubjectDb", ("sub", sub), ("lev", lev));
            // The section row is inserted straight into the database; only the level and subject
            // go through admin pages.
            Site.Scalar("INSERT INTO section (sectionname) VALUES ($1)", sec);
            // The link action answers the bare text success; the assert stops the test before a
            // missing link's id is read.
            Assert.Equal("success", a.Post("Admin/addSubjectSectionToDb", ("lev", lev), ("sub", sub), ("sec", sec)));
            return (lev, sub, sec, (int)Site.Scalar("SELECT max(subjectsectionid) FROM subjectsection"));
        }

        /// <summary>
        /// Counts the assignments of one teacher to one subject section: $1 is the subject-section
        /// id, $2 the teacher id.
        /// </summary>
        const string Assigned = "SELECT count(*) FROM subjectsectionteacher WHERE subjectsectionid = $1 AND teacherid = $2";

        /// <summary>
        /// Collects every input written as name="..." value="..." on an edit page and appends the
        /// one field to change, so the rest of the form is posted again as it stood.
        /// </summary>
        static (string, string)[] Fields(string page, string name, string value)
        {
            return Regex.Matches(page, "name=\"(\\w+)\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, m.Groups[2].Value))
                .Append((name, value)).ToArray();
        }

        [Fact]
        public void IndexLinksToEveryAdminPage()
        {
            var a = Admin();
            var links = Regex.Matches(a.Get("Admin"), "href=\"/(Admin/\\w+)\"");
            // The index must link to exactly 15 admin pages; each is then fetched, and Site.Get
            // fails the test on any error status.
            Assert.Equal(15, links.Count);
            foreach (Match m in links)
            {
                a.Get(m.Groups[1].Value);
            }
        }

        [Fact]
        public void AddedUsersGetDegreesAndSignInWithTheirNameId()
        {
            var a = Admin();
            string name = Site.Unique("te"), teacher = NewUser(a, name, "Teacher"), degree = Site.Unique("deg");
            // the teacher row takes the id of its user; the password is stored hashed
            Assert.Equal(Site.Scalar("SELECT id FROM \"user\" WHERE nameid = $1", teacher), Site.Scalar("SELECT teacherid FROM teacher WHERE teachername = $1", name));
            // The stored password must differ from the posted plain text.
            Assert.NotEqual("pw", Site.Scalar("SELECT password FROM \"user\" WHERE nameid = $1", teacher));
            // A designation other than Teacher or Student is posted as spelled here, and its name
            // id must start with E2026E for these form values.
            Assert.StartsWith("E2026E", NewUser(a, Site.Unique("em"), "Other Employe"));
            // This form leaves out the password, and the page must ask for one instead of adding
            // the user.
            var noPassword = new MultipartFormDataContent { { new StringContent("x"), "name" }, { new StringContent("Clerk"), "designation" }, { new StringContent("2000-01-01"), "DOB" } };
            Assert.Contains("Enter a password", a.Post("Admin/AddNewUser", noPassword));
            // The delete link is read from the page the add returns, and the page after the delete
            // must no longer list the degree.
            string page = a.Post("Admin/AddDegreeinDB", ("DegreeName", degree), ("DegreeYear", "2000"));
            Assert.DoesNotContain(degree, a.Get("Admin/DeleteDegree/" + Site.Match(page, "DeleteDegree/(\\d+)")));
            // Each generated name id signs in with the posted password and lands in its role's
            // area.
            Assert.Equal("/Teacher", new Site().SignIn(teacher, "pw"));
            Assert.Equal("/Student", new Site().SignIn(NewUser(a, Site.Unique("st"), "Student"), "pw"));
        }

        [Fact]
        public void SubjectsStandAtTwoLevelsAndSectionsGetTeachers()
        {
            var a = Admin();
            var (lev, sub, sec, ss) = Section(a);
            string lev2 = Site.Unique("lev"), sub2 = Site.Unique("sub"), name = Site.Unique("te"), t = Teacher(a, name);
            a.Post("Admin/addLevelNameToDb", ("lev", lev2));
            // The same new name is expected false and then true, and sub2 is later added at a
            // level without any post to addSubjectNameToDb.
            Assert.Equal("false", a.Get("Admin/CheckSubjectName?sub=" + sub2));
            Assert.Equal("true", a.Get("Admin/CheckSubjectName?sub=" + sub2));
            a.Post("Admin/addSubjectDb", ("sub", sub2), ("lev", lev2));
            // Adds an existing subject at a second level; the returned table must show it in a row
            // with that level.
            string page = a.Post("Admin/addSubjectDb", ("sub", sub), ("lev", lev2));
            Assert.Contains(sub + "</td><td>" + lev2 + "<", page);
            Assert.Contains(sub2, a.Get("Admin/GetSubjectName?lev=" + lev2));
            Assert.Contains(name, a.Get("Admin/assignTeacher"));
            // The teacher is picked by name, and the link it makes is counted exactly once.
            Assert.Equal("success", a.Post("Admin/assignTeacherToSubject", ("lev", lev), ("sub", sub), ("sec", sec), ("teacher", name)));
            Assert.Equal(1L, Site.Scalar(Assigned, ss, t));
            page = a.Get("Admin/teacherSectionList");
            // The list renders a select named by the subject-section id with one option per
            // teacher id; addSectionTeacherDb takes that pair as field name and value.
            Assert.Contains("<select name=\"" + ss + "\">", page);
            Assert.Contains("<option value=\"" + t + "\">", page);
            // Posting the same pair adds a second row instead of replacing the first, so the count
            // goes from 1 to 2.
            a.Post("Admin/addSectionTeacherDb", (ss + "", t));
            Assert.Equal(2L, Site.Scalar(Assigned, ss, t));
        }

        [Fact]
        public void StudentAttendanceIsTakenAndEdited()
        {
            var a = Admin();
            int ss = Section(a).Item4;
            string n1 = Site.Unique("st"), n2 = Site.Unique("st");
            NewUser(a, n1, "Student");
            NewUser(a, n2, "Student");
            // Enrols both new students in the section through SQL in studentid order, so n1, added
            // first, is enrolled first.
            Site.Scalar("INSERT INTO studentsubjectsection (studentid, subjectsectionid) SELECT studentid, $1 FROM student"
                + " WHERE studentname IN ($2, $3) ORDER BY studentid", ss, n1, n2);
            Assert.Contains(n2, a.Get("Admin/listOfAllStudent"));
            a.Post("Admin/addSectionTeacherDb", (ss + "", "2"));
            Assert.Contains("studentList/" + ss + "\"", a.Get("Admin/listOfAllSection"));
            // Only the first checkbox value on the student list is posted, so one student is
            // marked present and the other is not.
            a.Post("Admin/putStudentAttendence", ("check", Site.Match(a.Get("Admin/studentList/" + ss), "value=\"(\\d+)\"")), ("date", "2030-01-02"));
            // The list then links to that day's attendance through ?d=, whose value is passed on
            // as it stands.
            string d = Site.Match(a.Get("Admin/studentList/" + ss), "\\?d=([^\"]+)");
            a.Post("Admin/updateStudentAttendence", (Site.Match(a.Get("Admin/editStudentAttendence?d=" + d), "name=\"(\\d+)\"\\s+/>"), "on"));
            // Read in attendance-row order after the edit, the two marks must be A then P.
            Assert.Equal("A,P", Site.Scalar("SELECT string_agg(attendance, ',' ORDER BY studentattendenceid) FROM studentattendance"
                + " JOIN studentsubjectsection USING (studentsubjectsectionid) WHERE subjectsectionid = $1", ss));
        }

        [Fact]
        public void TeacherAttendanceOnTwoDaysAddsRows()
        {
            var a = Admin();
            var first = Section(a);
            int ss1 = first.Item4, ss2 = Section(a).Item4;
            // the first section's subject stands at a second level too: its section is still marked once a day
            string lev = Site.Unique("lev");
            a.Post("Admin/addLevelNameToDb", ("lev", lev));
            a.Post("Admin/addSubjectDb", ("sub", first.Item2), ("lev", lev));
            string t = Teacher(a, Site.Unique("te"));
            // Assigns both sections to the one teacher in a single post, with the section ids as
            // field names.
            a.Post("Admin/addSectionTeacherDb", (ss1 + "", t), (ss2 + "", t));
            Assert.Contains("attendence/" + t + "\"", a.Get("Admin/getListOfAllTeacherForAttendence"));
            // Marks the teacher present across its sections for a first day.
            a.Post("Admin/putAttendenceAllTeacher", ("check", t), ("date", "2030-02-01"));
            Assert.Contains("value=\"" + ss2 + "\"", a.Get("Admin/attendence/" + t));
            // A second day is marked section by section, giving each section one row per day.
            a.Post("Admin/putAttendence", ("check", ss1 + ""), ("check", ss2 + ""), ("date", "2030-02-02"));
            a.Get("Admin/attendence/" + t);
            // The newest row of the second section is its second-day row; its id names that row's
            // checkbox on the edit page.
            string id = Site.Scalar("SELECT max(teacherattendanceid) FROM teacherattendance WHERE subjectteachersectionid = $1", ss2) + "";
            Assert.Contains("name=\"" + id + "\"", a.Get("Admin/editAttendence?d=2030-02-02"));
            a.Post("Admin/updateTable", (id, "on"));
            // Four rows in id order: day one's two stay P, and the update, which posts only the
            // second section's day-two id, leaves that row P and turns the first section's day-two
            // row to A. upper() keeps the check independent of the stored letter case.
            Assert.Equal("P,P,A,P", Site.Scalar("SELECT string_agg(upper(attendance), ',' ORDER BY teacherattendanceid)"
                + " FROM teacherattendance WHERE subjectteachersectionid IN ($1, $2)", ss1, ss2));
        }

        [Fact]
        public void AdminEditsBlocksAndActivatesAUser()
        {
            var a = Admin();
            string name = Site.Unique("u"), mail = Site.Unique("m");
            // The user is inserted through SQL, so the admin pages work on a row they did not
            // create.
            int id = Site.AddUser(name, "pw", "STUDENT");
            Assert.Contains(name, a.Get("Admin/ViewAllUser"));
            // Posts the whole edit form again with only the email changed.
            a.Post("Admin/Edit", Fields(a.Get("Admin/EditUser/" + id), "EmailID", mail));
            Assert.Contains(mail, a.Get("Admin/ViewSpecificUser/" + id));
            a.Get("Admin/BlockUser/" + id);
            Assert.Contains("State: BLOCK", a.Get("Admin/ViewSpecificUser/" + id));
            // A blocked user is sent back to the sign-in page; activating the user restores
            // sign-in.
            Assert.Equal("/TeacherSystem/LogIn", new Site().SignIn(name, "pw"));
            a.Get("Admin/ActivateUser/" + id);
            Assert.Equal("/Student", new Site().SignIn(name, "pw"));
            // CheckUserName answers true for a taken name and for an empty one, and false for a
            // fresh Unique value that no user has as a name.
            Assert.Equal("true", a.Get("Admin/CheckUserName?UserName=" + name));
            Assert.Equal("true", a.Get("Admin/CheckUserName?UserName="));
            Assert.Equal("false", a.Get("Admin/CheckUserName?UserName=" + mail));
        }

        [Fact]
        public void AdminEditsAndDeletesAnAnnouncement()
        {
            string t = Site.Unique("t"), cls = Site.Unique("c"), text = Site.Unique("an");
            Site.AddUser(t, "pw", "TEACHER");
            var teacher = new Site();
            teacher.SignIn(t, "pw");
            teacher.Post("Teacher/AddClass", ("ClassName", cls));
            teacher.Post("Teacher/AddAnnouncement", ("Announcemnet", text), ("cName", cls));
            var a = Admin();
            // The lazy match takes the first edit link after the announcement's text, which is
            // that announcement's own.
            string id = Site.Match(a.Get("Admin/ViewAllAnnouncement"), text + "[\\s\\S]*?EditAnnouncement/(\\d+)");
            // The page the save returns must show the edited text.
            Assert.Contains(text + "e", a.Post("Admin/SaveEditAnnouncement", Fields(a.Get("Admin/EditAnnouncement/" + id), "Announcemnet", text + "e")));
            // The edit leaves exactly one announcement in the class instead of adding a second.
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM announcement JOIN class USING (classid) WHERE classname = $1", cls));
            Assert.DoesNotContain(text, a.Get("Admin/DeleteAnnouncement/" + id));
        }
    }
}
