/*
 * Serves a logged-in student's pages: the enrolled classes, one opened class with its
 * announcements, assignments, uploaded files and quizzes, and the student's profile. The student's
 * id comes from Session["userID"]. StartClass keeps the opened class in session as clasInfo, so
 * ViewAllAnnouncement, ViewAllAssignment, GetFile and ViewResult act on whichever class was opened
 * last. A quiz spans several requests: StartQuiz loads the questions and resets the session
 * counters, StartQuiz2 and NextQuestion step through them, and QuizFinish scores the attempt,
 * clears the counters and stores the mark.
 */
using EADWebTeacherFacilitationSystem.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace EADWebTeacherFacilitationSystem.Controllers
{
    public class StudentController : Controller
    {
        // the class the student opened last (StartClass), in the student's own session
        public StudentClassesClass clasInfo
        {
            // If no class has been opened, the getter returns a fresh empty object that is not put
            // into session, so ClassCode and TeacherID hold their default values rather than being
            // null.
            get { return Session["clasInfo"] as StudentClassesClass ?? new StudentClassesClass(); }
            set { Session["clasInfo"] = value; }
        }
        //
        // GET: /Student/
        public ActionResult Index()
        {
            // The cast expects Session["userID"] to hold the int set at login and throws if the
            // key is missing.
            int id = (int)Session["userID"];
            TFSDataBaseEntities db = new TFSDataBaseEntities();

            // First throws when the id has no user row.
            ViewBag.StuName = (from x in db.Users where x.Id == id select x.NameID).First();

            //CODE TO FIND THE ENROLLED CLASESS IN THE STUDENTCLASSES TABLE USING STUDENT'S ID
            var SClass = from x in db.StudentClasses
                         where ((x.StudentID == id) && (x.Status == "ACTIVE"))
                         select x.ClassID; //this will find all of those classes for student where he is active.

            List<int> sClassID = new List<int>();            

            if (SClass != null)
            {
                sClassID = SClass.ToList();
            }

               
            
            //CODE FOR FINDING CLASSES AGAINST ClassID OF THE stduent and then StudentClassesClass
            List<StudentClassesClass> stClasses = new List<StudentClassesClass>(); 
            // Each active enrollment is turned into a StudentClassesClass for every Class row with
            // that id. ClassCode is taken from the enrollment id, which the where clause makes
            // equal to the row's ClassID.
            foreach (int cID in sClassID)
            {
                List<Class> clas = (from x in db.Classes
                                        where ((x.ClassID == cID))
                                        select x).ToList();

                foreach (Class cl in clas)
                {
                    StudentClassesClass stc = new StudentClassesClass();
                    
                    // The teacher's name is looked up with a separate query for each class.
                    stc.TeacherName = (from x in db.Users where x.Id == cl.TeacherID select x.NameID).First();
                    stc.TeacherID = cl.TeacherID;
                    stc.ClassName = cl.ClassName;
                    stc.ClassCode = cID;
                    stClasses.Add(stc);
                }
            }

            // The view reads this list from ViewBag, not from the model.
            ViewBag.stc = stClasses;

            return View();
    }

        /// <summary>
        /// The id is a ClassID, and First throws if no class has it.
        /// </summary>
        public ActionResult StartClass(int id)
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();
            Class cl = DB.Classes.Where(x => x.ClassID == id).First();

            StudentClassesClass clas = new StudentClassesClass();

            clas.ClassCode = cl.ClassID;
            clas.ClassName = cl.ClassName;
            clas.TeacherID = cl.TeacherID;
            clas.TeacherName = (from x in DB.Users where x.Id == cl.TeacherID select x.NameID).First();
            ViewBag.clas = clas;

            // Storing the class here is what the later class actions rely on: after opening class
            // A and then class B, the announcement, assignment and result pages show B.
            clasInfo = clas;

            return View(clas);
        }

        public ActionResult ViewAllAnnouncement()
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();
            // With no class opened, ClassCode is 0, so the filter matches ClassID 0.
            List<Announcement> ann = DB.Announcements.Where(x => x.ClassID == clasInfo.ClassCode).ToList();
            // The query has no orderby, so the list shown is the reverse of the order the database
            // returns.
            ann.Reverse();      //List will be in reverse order first the last added will be the first
            return View(ann);
        }


        /// PROFILE MANAGEMENT
        public ActionResult EditInfo()
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();
            int stuID = (int)Session["userID"];
            User U = DB.Users.Where(x => x.Id == stuID).First();

            return View(U);
        }

        public ActionResult SaveEditInfo(User u)
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();

            // The id comes from session, so any Id posted with the form is ignored and only the
            // student's own row is changed.
            u.Id = (int)Session["userID"];
            // the profile form changes the contact fields and, when one is given, the password
            User U = DB.Users.Where(x => x.Id == u.Id).First();
            U.EmailID = u.EmailID;
            U.PhoneNo = u.PhoneNo;
            U.Address = u.Address;
            // A blank password keeps the stored hash. Any other value is stored only as the output
            // of PasswordHash.Hash.
            if (!string.IsNullOrEmpty(u.Password))
            {
                U.Password = PasswordHash.Hash(u.Password);
            }
            DB.SaveChanges();

            return RedirectToAction("Index");
        }

        public ActionResult ViewAllAssignment()
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();
            // Only assignments of the class opened by StartClass are listed.
            List<teacherAssignment> StuAss = DB.teacherAssignments.Where(x=>x.classID==clasInfo.ClassCode).ToList();
            StuAss.Reverse();
            return View(StuAss);
        }
        public ActionResult AsignmentDetail(int id)
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();
            teacherAssignment ta = DB.teacherAssignments.Where(x=> x.AsignmentID==id).First();
            // The student id is handed to the view.
            ViewBag.stuID=(int)Session["userID"];
            return View(ta);
        }

        // POST: Student/Save
        [HttpPost]
        public ActionResult Save(teacherAssignment ta)
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();
            int stuid = (int)Session["userID"];
            // The submission row is saved before any file is written, so it exists even if saving
            // a file fails.
            StudentAssignmnet StuAss = new StudentAssignmnet();
            StuAss.AsignmnetID = ta.AsignmentID;
            StuAss.Status = "DONE";
            StuAss.StudentID = stuid;
            StuAss.submittedDate = DateTime.Now;

            // StudentAttachment is set only when the first uploaded file has content. Otherwise it
            // is left unset.
            if (Request.Files.Count > 0 && Request.Files[0].ContentLength > 0)
            {
                StuAss.StudentAttachment = "YES";
            }

            DB.StudentAssignmnets.Add(StuAss);
            DB.SaveChanges();



            // The loop ends at the first zero-length file. With files of sizes 10, 0 and 20, only
            // the first is saved.
            for (int i = 0; i < Request.Files.Count && Request.Files[i].ContentLength > 0; ++i)
            {
                // Files go to Assignment\Class-{classID}\Asignment-{AsignmentID} under the site
                // root. The class id is taken from the posted model, while GetFile builds the path
                // from clasInfo.ClassCode. CreateDirectory does nothing if the folder already
                // exists.
                Directory.CreateDirectory(Server.MapPath("~\\Assignment\\Class-" + ta.classID + "\\Asignment-" + ta.AsignmentID));

                HttpPostedFileBase file = Request.Files[i]; //Uploaded file
                // The stored name is built by AttachmentExtension.FileName from the student id,
                // the file's index and its content type.
                string srnm = AttachmentExtension.FileName(stuid, i, file.ContentType);
                // Get the complete folder path and store the file inside it.
                file.SaveAs(Server.MapPath("~\\Assignment\\Class-" + ta.classID + "\\Asignment-" + ta.AsignmentID + "\\" + srnm));

            }

            // The user is sent back to the page the form came from, or to the assignment detail
            // when the request carries no referrer.
            if (Request.UrlReferrer == null)
            {
                return RedirectToAction("AsignmentDetail", new { id = ta.AsignmentID });
            }
            return Redirect(Request.UrlReferrer.ToString());
        }

        [HttpGet]
        public ActionResult GetFile(int asID, int usID)
        {
          TFSDataBaseEntities DB = new TFSDataBaseEntities();
            // the student's own file, or the one the teacher of the class put up
            if (usID != (int)Session["userID"] && usID != clasInfo.TeacherID)
            {
                return new HttpStatusCodeResult(HttpStatusCode.Forbidden);
            }

            // The search pattern matches any file named after the user id, whatever its extension,
            // and the first match is used.
            string[] files = Directory.GetFiles(Server.MapPath("~\\Assignment\\Class-" + clasInfo.ClassCode + "\\Asignment-" + asID), usID + ".*");

            string ext = files[0].Replace(Server.MapPath("~\\Assignment\\Class-" + clasInfo.ClassCode + "\\Asignment-" + asID) + "\\" + usID, "");

            string path = files[0];

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs))
            {
                // The whole file is read into memory, with its length cast to int.
                long numBytes = new FileInfo(path).Length;
                byte[] fl = br.ReadBytes((int)numBytes);
                // The content type is looked up from the file's extension.
                return File(fl, MimeMapping.GetMimeMapping(path), asID + ext);
            }
        }

        //=============================================================
        //                   VIEW QUIZ
        //=============================================================            
        // the quiz the student is taking, in the student's own session
        public int totalQuestion { get { return (int)(Session["totalQuestion"] ?? 0); } set { Session["totalQuestion"] = value; } }
        /// <summary>
        /// Each of these getters falls back to 0, or to a new list that is not stored, when its
        /// session key is missing.
        /// </summary>
        public int TotalcorrectAns { get { return (int)(Session["TotalcorrectAns"] ?? 0); } set { Session["TotalcorrectAns"] = value; } }
        public List<Quiz> qz { get { return Session["qz"] as List<Quiz> ?? new List<Quiz>(); } set { Session["qz"] = value; } }
        public int counter { get { return (int)(Session["counter"] ?? 0); } set { Session["counter"] = value; } }
        public int totalSkipQuestion { get { return (int)(Session["totalSkipQuestion"] ?? 0); } set { Session["totalSkipQuestion"] = value; } }
        

        public ActionResult StartQuiz(int queID)
        {
            TFSDataBaseEntities DB = new TFSDataBaseEntities();

            // Every Quiz row with this quizID is one question, so the row count is the question
            // count.
            qz = DB.Quizs.Where(x => x.quizID == queID).ToList();
            totalQuestion = qz.Count;
            // a quiz left midway starts again from its first question
            counter = 0;
            TotalcorrectAns = 0;
            totalSkipQuestion = 0;

            // A quiz with no rows goes straight to QuizFinish.
            if (counter < totalQuestion)
            {
                return RedirectToAction("StartQuiz2");
            }
            else
            {
                return RedirectToAction("QuizFinish");
            }

        }

        //this will display the quiz
        public ActionResult StartQuiz2()
        {
            // The counter indexes the current question in the list held in session.
            return View(qz[counter]);
        }

        public ActionResult NextQuestion(string correctOpt = null)
        {
            //if question not answer by the user then totalSkipQuestion +1 
            if (correctOpt == null)
            {
                // An answer that was never posted counts as skipped.
                totalSkipQuestion++;
            }

            // The comparison is an exact string match. "B" against a stored "b" scores nothing.
            if (qz[counter].correctOption == correctOpt)
            {
                TotalcorrectAns++;
            }

            // The counter advances after scoring. With 3 questions, the third answer takes it to 3
            // and ends the quiz.
            counter++;

            if (counter < totalQuestion)
            {
                return RedirectToAction("StartQuiz2");
            }
             else
            {
                return RedirectToAction("QuizFinish");
            }

        }

        public ActionResult QuizFinish()
        {
            QuizResultClass qrc = new QuizResultClass();

            // The quiz id is read from the first question before the list is cleared.
            qrc.QuizCode = qz[0].quizID;
            qrc.TotalQuestion = totalQuestion;
            qrc.TotalCorrectOptions = TotalcorrectAns;
            qrc.TotalSkippedQuestion = totalSkipQuestion;
            // Integer division truncates: 7 correct out of 9 gives 700 / 9 = 77.
            qrc.percentage = (qrc.TotalCorrectOptions * 100) / qrc.TotalQuestion;

            //each time when he finish the quiz store all the value again to 0.. so that it can be used again
            qz.Clear();
            // Clear empties the list that session holds, and these assignments reset the counters
            // for the next attempt.
            totalQuestion = 0;  //initalize total question to 0
            TotalcorrectAns = 0;//initiaolize to 0
            counter = 0;
            totalSkipQuestion = 0;

            TFSDataBaseEntities db = new TFSDataBaseEntities();

            QuizStudent qs = new QuizStudent();

            qs.QuizID = qrc.QuizCode;
            qs.StudentID = (int)Session["userID"];
            // The stored mark is the count of correct answers, not the percentage.
            qs.StudentMarks = qrc.TotalCorrectOptions;
            db.QuizStudents.Add(qs);
            db.SaveChanges();



            //add the result of the quiz
            return View(qrc);
        }

        //=============================================================
        //                          RESULT
        //=============================================================
        public ActionResult ViewResult()
        {
            TFSDataBaseEntities db = new TFSDataBaseEntities();
            int stuID = (int)Session["userID"];

            // Distinct is needed because every question row repeats its quizID.
            List<int> qzid = (from x in db.Quizs where (x.classID == clasInfo.ClassCode) select x.quizID).Distinct().ToList();

            List<QuizStudent> Qs = new List<QuizStudent>();

            foreach (int qID in qzid)
            {
                // Each finish adds a QuizStudent row, so a quiz taken twice shows two results
                // here.
                Qs.AddRange((from x in db.QuizStudents
                             where x.StudentID == stuID && x.QuizID == qID
                             orderby x.QuizID
                             select x).ToList());
            }

            return View(Qs);
        }


    }
}
