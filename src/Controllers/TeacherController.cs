/*
 * Serves a teacher's pages for creating classes, enrolling students and blocking or re-activating
 * them per class, and for adding, editing and deleting quiz questions, announcements and
 * assignments in the Entity Framework store. Each action opens its own TFSDataBaseEntities context
 * and reads the signed-in teacher's id by casting Session["userID"] to int, so that key must be
 * set before those actions run. Class-scoped actions take a class name and turn it into a ClassID
 * by matching both the name and the teacher id. The class picked on a listing page is kept in
 * session through className and classID, so ActivateStudnet3, BlockStudent3 and AddStudentClass3
 * rely on their listing action having run first in the same session.
 */
using EADWebTeacherFacilitationSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using Microsoft.EntityFrameworkCore;
using System.Web.Http;

using MoreLinq;
using System.ServiceModel.Channels;
using System.IO;

namespace EADWebTeacherFacilitationSystem.Controllers
{
    public class TeacherController : Controller
    {
        // GET: Teacher
        // the class the teacher works on (AddStudentInClass, BlockStudent2, ActivateStudent2), in the teacher's own session
        public String className { get { return Session["className"] as String; } set { Session["className"] = value; } }
        /// <summary>
        /// Returns -1 when no class id is in session yet; the unboxing cast needs the stored value
        /// to be an int. AddStudentInClass sets it and AddStudentClass3 reads it.
        /// </summary>
        public int classID { get { return (int)(Session["classID"] ?? -1); } set { Session["classID"] = value; } }

        public ActionResult Index()
        {
            return View();
        }

       // -----------------------------------------------------------Quiz Strating ---------------------------------------//

        public ActionResult AddQuiz()
        {
            return View();

        }

        public ActionResult AddQuestion(Quiz q,String cName)
        {
            TFSDataBaseEntities teacherDBEntities = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            // The class is matched by name within this teacher's classes, so two teachers can each
            // have a class with the same name; First throws when nothing matches, and the question
            // is then never saved.
            q.classID = teacherDBEntities.Classes.Where(x => (x.TeacherID == teacherID)).Where(x => (x.ClassName == cName)).Select(x => x.ClassID).First();

            teacherDBEntities.Quizs.Add(q);
            teacherDBEntities.SaveChanges();
            return View("Index");
        }

        public ActionResult ViewAllQuiz()
        {
            TFSDataBaseEntities teacherDBEntities = new TFSDataBaseEntities();

            // Loads the questions of every class, not only this teacher's.
            List<Quiz> quiz = teacherDBEntities.Quizs.ToList();
            return View(quiz);
        }

        // -----------------------------------------------------------Quiz End ---------------------------------------//
        // -----------------------------------------------------------Students Starting---------------------------------------//

        public ActionResult AddStudent()
        {
            return View();
        }

        public ActionResult AddNewStudent(String name, String password, String email, String phone, String address)
        {

            TFSDataBaseEntities dbEntities = new TFSDataBaseEntities();
            User newUser = new User();

            newUser.NameID = name;
            // Only the value returned by PasswordHash.Hash goes on the entity; the plain password
            // is not stored.
            newUser.Password = PasswordHash.Hash(password);
            // ViewAllStudent and AddStudentInClass find students by this exact designation string.
            newUser.Designation = "STUDENT";
            newUser.EmailID = email;
            newUser.PhoneNo = phone;
            newUser.Address = address;
            newUser.State = "ACTIVE";

           

            dbEntities.Users.Add(newUser);
            dbEntities.SaveChanges();

            return RedirectToAction("Index");

        }

        public ActionResult ActivateStudent2(String cName)
        {

            // Must be stored in session here so ActivateStudnet3 can find the same class after the
            // user picks a student.
            className = cName;

            List<User> students = new List<User>();
            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            int id = ((int)Session["userID"]);

            int cID = tfsDataBaseEntities.Classes.Where(x => x.TeacherID == id).Where(x => x.ClassName == cName).Select(x => x.ClassID).First();

            // Keeps only enrollments marked "BLOCK", so the page lists the students that can be
            // re-activated.
            List<int> studentIDs = tfsDataBaseEntities.StudentClasses.Where(x => x.ClassID == cID).Where(x => x.Status == "BLOCK").Select(x => x.StudentID).ToList();
            foreach (var stu in studentIDs)
            {
                // One query per student id; First throws if an enrolled id has no matching User
                // row.
                students.Add(tfsDataBaseEntities.Users.Where(x => x.Id == stu).First());

            }

            return View(students);
        }

        /// <summary>
        /// Without a prior ActivateStudent2 in this session, className is null, the class lookup
        /// matches nothing and First throws.
        /// </summary>
        public ActionResult ActivateStudnet3(int id)
        {

            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);


            // This local classID hides the session-backed property of the same name; the class is
            // found again from the session className and the teacher id.
            int classID = tfsDataBaseEntities.Classes.Where(x => (x.ClassName == className)).Where(x => x.TeacherID == teacherID).Select(x => x.ClassID).First();

            StudentClass studentClass = tfsDataBaseEntities.StudentClasses.Where(x => x.ClassID == classID).Where(x => x.StudentID == id).First();

            studentClass.Status = "ACTIVE";
            // Marking the entry Modified makes SaveChanges write every column of the enrollment
            // row.
            tfsDataBaseEntities.Entry(studentClass).State = EntityState.Modified;
            tfsDataBaseEntities.SaveChanges();

            // Returns to the blocked list for the same class, where the re-activated student no
            // longer appears.
            return RedirectToAction("ActivateStudent2", new { cName = className });
        }

        /// <summary>
        /// Same flow as ActivateStudent2, but lists the "ACTIVE" enrollments so one can be blocked.
        /// </summary>
        public ActionResult BlockStudent2(String cName)
        {

            className = cName;

            List<User> students = new List<User>();
            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            int id = ((int)Session["userID"]);

            int cID = tfsDataBaseEntities.Classes.Where(x => x.TeacherID == id).Where(x => x.ClassName == cName).Select(x => x.ClassID).First();

            List<int> studentIDs = tfsDataBaseEntities.StudentClasses.Where(x => x.ClassID == cID).Where(x => x.Status == "ACTIVE").Select(x => x.StudentID).ToList();
            foreach (var stu in studentIDs)
            {
                students.Add(tfsDataBaseEntities.Users.Where(x => x.Id == stu).First());

            }

            return View(students);
        }

        public ActionResult BlockStudent3(int id)
        {

            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);


            int classID = tfsDataBaseEntities.Classes.Where(x => (x.ClassName == className)).Where(x => x.TeacherID == teacherID).Select(x => x.ClassID).First();

            StudentClass studentClass = tfsDataBaseEntities.StudentClasses.Where(x => x.ClassID == classID).Where(x => x.StudentID == id).First();

            // BlockStudent2 and ActivateStudent2 select on exactly these status strings, so a
            // student moves between the two lists.
            studentClass.Status = "BLOCK";
            tfsDataBaseEntities.Entry(studentClass).State = EntityState.Modified;
            tfsDataBaseEntities.SaveChanges();

            return RedirectToAction("BlockStudent2", new { cName = className });
        }

        public ActionResult ViewAllStudent()
        {

            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            // Returns every student account in the system, whether or not it is enrolled in a
            // class.
            List<User> students = tfsDataBaseEntities.Users.Where(x => x.Designation.Equals("STUDENT")).ToList();

            return View(students);
        }

        // -----------------------------------------------------------Students ENDS---------------------------------------//

        //------------------------------------------------------------AnnouncementStarting ---------------------------//

        public ActionResult PostAnnouncement()
        {
            return View();
        }



        public ActionResult AddAnnouncement(Announcement a, string cName)
        {
            TFSDataBaseEntities aDB = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            // Only the text comes from the form; the class, date and teacher id are set here on
            // the server.
            a.ClassID = aDB.Classes.Where(x => (x.TeacherID == teacherID)).Where(x => (x.ClassName == cName)).Select(x => x.ClassID).First();
            a.date = DateTime.Now;

            // SaveEditAnnouncement and DeleteAnnouncement match on this stored teacher id.
            a.teacherID = teacherID;

            aDB.Announcements.Add(a);
            aDB.SaveChanges();
            return View("Index");
        }

        public ActionResult ViewAllAnnouncement()
        {
            TFSDataBaseEntities aDB = new TFSDataBaseEntities();
            return View(aDB.Announcements.ToList());
        }

        public ActionResult EditAnnouncement(int id)
        {
            TFSDataBaseEntities aDB = new TFSDataBaseEntities();
            // First throws when no announcement has this id.
            Announcement announcement = aDB.Announcements.First(x => x.AnnouncementID == id);
            return View(announcement);
        }

        public ActionResult SaveEditAnnouncement(Announcement a)
        {
            TFSDataBaseEntities aDB = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            // only the text of the teacher's own announcement changes
            Announcement announcement = aDB.Announcements.FirstOrDefault(x => x.AnnouncementID == a.AnnouncementID && x.teacherID == teacherID);
            if (announcement == null)
            {
                return HttpNotFound();
            }
            // Only the text is copied from the posted model onto the tracked row, so its class,
            // date and teacher stay as stored.
            announcement.Announcemnet = a.Announcemnet;
            aDB.SaveChanges();
            // Renders the list view directly with fresh data, so the browser address stays on this
            // action.
            return View("ViewAllAnnouncement", aDB.Announcements.ToList());

        }

        public ActionResult DeleteAnnouncement(int id)
        {
            TFSDataBaseEntities aDB = new TFSDataBaseEntities();

            int teacherID = ((int)Session["userID"]);
            Announcement announcement = aDB.Announcements.FirstOrDefault(it => it.AnnouncementID == id && it.teacherID == teacherID);
            if (announcement == null)
            {
                return HttpNotFound();
            }
            aDB.Announcements.Remove(announcement);
            aDB.SaveChanges();
            return View("ViewAllAnnouncement", aDB.Announcements.ToList());
        }
        //------------------------------------------------------------AnnouncementEnd ---------------------------//

        //------------------------------------------------------Quiz Modifications ------------------------------//
        public ActionResult EditQuestion(int id)
        {
            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            Quiz quiz = tfsDataBaseEntities.Quizs.First(x => x.questionID == id);
            return View(quiz);
        }

        public ActionResult SaveEditQuestion(Quiz q)
        {
            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            // only a question of the teacher's own class changes, and it stays in that class
            int? storedClassID = tfsDataBaseEntities.Quizs.Where(x => x.questionID == q.questionID).Select(x => (int?)x.classID).FirstOrDefault();
            if (!tfsDataBaseEntities.Classes.Any(x => x.ClassID == storedClassID && x.TeacherID == teacherID))
            {
                return HttpNotFound();
            }
            q.classID = storedClassID.Value;
            // Attaching the posted object as Modified writes every mapped column from the posted
            // values.
            tfsDataBaseEntities.Entry(q).State = EntityState.Modified;
            tfsDataBaseEntities.SaveChanges();
            return View("ViewAllQuiz", tfsDataBaseEntities.Quizs.ToList());

        }

        public ActionResult DeleteQuestion(int id)
        {
            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();

            int teacherID = ((int)Session["userID"]);
            Quiz quiz = tfsDataBaseEntities.Quizs.Where(q => q.questionID == id).FirstOrDefault();
            // A null quiz short-circuits the check, so quiz.classID is never read when the id is
            // unknown.
            if (quiz == null || !tfsDataBaseEntities.Classes.Any(x => x.ClassID == quiz.classID && x.TeacherID == teacherID))
            {
                return HttpNotFound();
            }
            tfsDataBaseEntities.Quizs.Remove(quiz);
            tfsDataBaseEntities.SaveChanges();
            return View("ViewAllQuiz", tfsDataBaseEntities.Quizs.ToList());

        }
        //------------------------------------------------------Quiz Modifications End------------------------------//


        //------------------------------------------------------------Creating Class Starts  ---------------------------//
        public ActionResult AddNewClass()
        {
            return View();
        }

        public ActionResult AddClass(Models.Class c)
        {
            TFSDataBaseEntities aDB = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            c.TeacherID = teacherID;

            // The status is set on the server; the form cannot choose it.
            c.Status = "ACTIVE";

            aDB.Classes.Add(c);
            aDB.SaveChanges();
            return View("Index");
        }

        //------------------------------------------------------------Creating Class ENDs  ---------------------------//

        //------------------------------------------------------------AddStudents in a class Starts  ---------------------------//

        public ActionResult AddStudentInClass(String cName)
        {
            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            className = cName;
            // FirstOrDefault gives 0 when the teacher has no class with that name, and that 0 is
            // stored in session for AddStudentClass3.
            classID = tfsDataBaseEntities.Classes.Where(x => (x.ClassName == cName)).Where(x => x.TeacherID == teacherID).Select(x => x.ClassID).FirstOrDefault();


            List<int> studentids = tfsDataBaseEntities.StudentClasses.Where(x => x.ClassID == classID).Select(x => x.StudentID).ToList();

            List<User> students = tfsDataBaseEntities.Users.Where(x => x.Designation == "STUDENT").ToList();

            // Drops students enrolled in this class in any status, ACTIVE or BLOCK, leaving only
            // those who can still be added. Example: students 1, 2 and 3, with 2 enrolled, leaves
            // 1 and 3.
            students.RemoveAll(u => studentids.Contains(u.Id));

            return View(students);
        }


        // -----------------------------------------------------------Assignment--------------------------------------- //

        public ActionResult AddAssignment()
        {
            return View();
        }


        [System.Web.Mvc.HttpPost]
        public ActionResult PostAssignment(teacherAssignment ta, String cName)
        {

            TFSDataBaseEntities teacherDBEntities = new TFSDataBaseEntities();
            int teacherID = ((int)Session["userID"]);
            // First throws here when the class name is unknown, before any row or file is written.
            ta.classID = teacherDBEntities.Classes.Where(x => (x.TeacherID == teacherID)).Where(x => (x.ClassName == cName)).Select(x => x.ClassID).First();


            ta.AnnouncedDate = DateTime.Now;


            // Only the first upload is checked for the flag; it must be set before SaveChanges
            // because it is a stored column.
            if (Request.Files.Count > 0 && Request.Files[0].ContentLength > 0)
            {
                ta.teacherAttachmnet = "YES";

            }

            teacherDBEntities.teacherAssignments.Add(ta);
            // Saving comes before the file loop because the folder path uses ta.AsignmentID, which
            // the loop reads after the row is saved.
            teacherDBEntities.SaveChanges();

            // The loop stops at the first empty upload. Example: files a.pdf, an empty slot, then
            // b.pdf saves only a.pdf.
            for (int i = 0; i < Request.Files.Count && Request.Files[i].ContentLength > 0; i++)
            {
                // CreateDirectory does nothing when the folder exists, so calling it on each pass
                // is harmless.
                Directory.CreateDirectory(Server.MapPath("~\\Assignment\\Class-" + ta.classID.ToString() + "\\Asignment-" + ta.AsignmentID.ToString()));

                HttpPostedFileBase file = Request.Files[i];
                String contentType = file.ContentType;
                // The stored name comes from the teacher id, the upload index and its MIME type,
                // not from the uploaded file's name.
                String fileName = AttachmentExtension.FileName(teacherID, i, contentType);

                file.SaveAs(Server.MapPath("~\\Assignment\\Class-" + ta.classID.ToString() + "\\Asignment-" + ta.AsignmentID.ToString() + "\\" + fileName));
            }

            return RedirectToAction("Index");

        }

        public ActionResult AddStudentClass3(int id)
        {

            TFSDataBaseEntities tfsDataBaseEntities = new TFSDataBaseEntities();
            StudentClass stu = new StudentClass();
            // The class comes from the session value set by AddStudentInClass, not from the
            // request; a new enrollment starts as ACTIVE.
            stu.ClassID = classID;
            stu.StudentID = id;
            stu.Status = "ACTIVE";

            tfsDataBaseEntities.StudentClasses.Add(stu);
            tfsDataBaseEntities.SaveChanges();





            // Returns to the same class's candidate list, from which the newly enrolled student is
            // now removed.
            return RedirectToAction("AddStudentInClass", new { cName = className });
        }
    }
}
