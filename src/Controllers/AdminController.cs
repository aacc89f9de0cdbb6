/*
 * Handles the administrator's pages for an ASP.NET MVC site backed by the TFSDataBaseEntities
 * Entity Framework context. It creates users with a generated login id and a role-specific profile
 * row, and records their degrees. It manages subjects, levels, sections and teacher assignments,
 * takes and edits student and teacher attendance, and lists, edits, blocks and activates users and
 * announcements. Several flows span requests: AddNewUser leaves the new key in Session["temp"] for
 * AddDegreeinDB, and the attendance pages hand id lists and dates to the following request through
 * TempData, so each listing action must run before its put or update action. Some actions use the
 * shared dbEntity context, others open their own per call.
 */
using EADWebTeacherFacilitationSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

namespace EADWebTeacherFacilitationSystem.Controllers
{
    /// <summary>
    /// MVC's default controller factory builds a new instance for each request, so the two fields
    /// below live only for the request that created them.
    /// </summary>
    public class AdminController : Controller
    {
       /// <summary>
       /// Context used by the subject, section, assignment and attendance actions; queries put in
       /// ViewBag stay unexecuted until the view enumerates them, which works because this context
       /// is still open while the view renders.
       /// </summary>
       private TFSDataBaseEntities dbEntity = new TFSDataBaseEntities();
        /// <summary>
        /// Filled by attendence with one entry per subject-section found for the teacher; being an
        /// instance field, its contents are gone once the request ends.
        /// </summary>
        List<string> sectionId = new List<string>();
        public ActionResult Index()
        {
            
            return View();
        }

        public ActionResult AddUser()
        {
            return View();
        }

        public ActionResult DeleteUser()
        {
            return View();
        }

        /// <summary>
        /// Builds the login id, saves the User, then saves the profile row for the chosen
        /// designation, stores uploaded images and redirects to degree entry. The designation must
        /// exactly match one of the four strings tested below (case-sensitive) for a prefix and a
        /// profile row to be produced.
        /// </summary>
        [HttpPost]
        public ActionResult AddNewUser(string name, string FatherName, string Gender, string BFORMCNIC, DateTime DOB, string CurrentAddress, string PermanentAddress,
                                            string password, string designation, string email, string phone,
                                            string address, DateTime? DOJ,
                                          List<string> sdeg1, List<string> sinst1, List<string> srol1, List<string> sgpa1, List<string> sper1, List<string> selSYear1)
        {

            TFSDataBaseEntities SMDBEntities = new TFSDataBaseEntities();
            User user = new User();
            int no = 0;
            // When no join date is posted, DOJ is null and a null Nullable<DateTime> prints as an
            // empty string, so the date falls back to now; that date also becomes the stored
            // joining or admission date.
            if (string.IsNullOrWhiteSpace(DOJ.ToString())) { DOJ = DateTime.Now; }
            int year = DOJ.Value.Year;
            string id = null;
            #region NameId
            // The prefix is one letter for the role, the four-digit join year and a trailing E,
            // e.g. "S" + year + "E" for a student, so numbering restarts for each role and year.
            if (designation.Equals("Teacher"))
            {
                id = "T" + year + "E";
            }
            else if (designation.Equals("Student"))
            {
                id = "S" + year + "E";
            }
            else if (designation.Equals("Clerk"))
            {
                id = "C" + year + "E";
            }
            else if (designation.Equals("Other Employe"))
            {
                id = "E" + year + "E";
            }


            // Loads every user whose NameID contains the prefix into memory and takes the one with
            // the highest Id as the latest issued number for that prefix.
            var lastUser = SMDBEntities.Users.Where(x => x.NameID.Contains(id)).OrderBy(x => x.Id).ToList().LastOrDefault();
            if (lastUser != null)
            {
                // The text after the prefix must be all digits or int.Parse throws. Example: a
                // latest NameID of the prefix followed by 12 gives no = 12, so the new user gets
                // the prefix followed by 13; with no match, no stays 0 and the first user gets 1.
                no = int.Parse(lastUser.NameID.Substring(id.Length));

            }
            no++;
            id = id + no;
            user.NameID = id;
            #endregion
            #region password
            // Checked after the id is built but before anything is saved, so a blank password
            // writes no rows and shows the AddUser view with a message.
            if (string.IsNullOrWhiteSpace(password))
            {
                ViewBag.Message = "Enter a password for the new user.";
                return View("AddUser");
            }
            // Only the value returned by PasswordHash.Hash is stored; Edit applies the same hash
            // when a new password is given.
            user.Password = PasswordHash.Hash(password);
            #endregion
            // the Teacher, Student, Clerk or Employee row below takes the id of its user, so the user is saved first
            user.State = "ACTIVE";
            // Stored upper-cased, e.g. "Teacher" becomes "TEACHER"; ViewAllUser's exact comparison
            // with "ADMIN" depends on designations being kept in this form.
            user.Designation = designation.ToUpper();
            SMDBEntities.Users.Add(user);
            SMDBEntities.SaveChanges();
            #region dataAdding
            // Each branch copies the same form fields into its own table's column names, uses the
            // saved user's Id as the row key and sets Status true.
            if (designation.Equals("Teacher"))
            {
                Teacher teach = new Teacher();
                teach.TeacherName = name;
                teach.FatherName = FatherName;
                teach.CNIC = BFORMCNIC;
                teach.DOB = DOB;
                teach.CurrentAddressUser = CurrentAddress;
                teach.PermanentAddressUser = PermanentAddress;
                teach.Email = email;
                teach.JoiningDate = DOJ;
                teach.TeacherID = user.Id;
                teach.Status = true;
                SMDBEntities.Teachers.Add(teach);


            }
            else if (designation.Equals("Student"))
            {
                Student student = new Student();
                student.StudentName = name;
                student.FatherName = FatherName;
                student.CNIC = BFORMCNIC;
                student.DOB = DOB;
                student.CurrentAddressUser = CurrentAddress;
                student.PermanentAddressUser = PermanentAddress;
                student.Email = email;
                student.AdmissionDate = DOJ;
                student.StudentId = user.Id;
                student.Status = true;
                SMDBEntities.Students.Add(student);

            }

            else if (designation.Equals("Clerk"))
            {
                Clerk clerk = new Clerk();
                clerk.ClerkName = name;
                clerk.FatherName = FatherName;
                clerk.CNIC = BFORMCNIC;
                clerk.DOB = DOB;
                clerk.CurrentAddressClerk = CurrentAddress;
                clerk.PermanentAddressUser = PermanentAddress;
                clerk.Email = email;
                clerk.JoiningDate = DOJ;
                clerk.ClerkID = user.Id;
                clerk.Status = true;
                SMDBEntities.Clerks.Add(clerk);

            }
            else if (designation.Equals("Other Employe"))
            {
                Employee employee = new Employee();
                employee.EmployeeName = name;
                employee.FatherName = FatherName;
                employee.CNIC = BFORMCNIC;
                employee.DOB = DOB;
                employee.CurrentAddressEmployee = CurrentAddress;
                employee.PermanentAddressEmployee = PermanentAddress;
                employee.Email = email;
                employee.JoiningDate = DOJ;
                employee.EmployeeID = user.Id;
                employee.Status = true;
                SMDBEntities.Employees.Add(employee);
            }
            // Writes the profile row in a second save; if it throws, the User row from the first
            // save remains without a profile.
            SMDBEntities.SaveChanges();
            #endregion
            #region  ImgSave
            // Each uploaded file is stored under the role's image folder, named after the new
            // NameID; a file that fails any check below is skipped without an error.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                // Resolves the site's img folder to an absolute path ending in one backslash, so
                // the prefix test below compares whole folder names.
                string imgRoot = System.IO.Path.GetFullPath(Server.MapPath("~\\img")).TrimEnd('\\') + "\\";
                // The subfolder is the designation exactly as posted, e.g. "Teacher", not the
                // upper-cased value stored on the user.
                string imgFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(imgRoot, designation)).TrimEnd('\\') + "\\";
                HttpPostedFileBase file = Request.Files[i];
                string type = file.ContentType;
                string[] fileypes = type.Split('/');
                // The extension is the MIME subtype: "image/png" gives the NameID plus ".png". A
                // content type with no slash leaves only one element, and reading index 1 throws.
                string tempId = user.NameID + "." + fileypes[1];
                // A file is kept only if the resolved folder stays inside the img root (a
                // designation with ".." fails this), the name has no directory part, and the
                // extension maps back to an image/ type; "application/pdf" gives ".pdf", which
                // maps to a non-image type and is skipped.
                if (!imgFolder.StartsWith(imgRoot, StringComparison.OrdinalIgnoreCase)
                    || tempId != System.IO.Path.GetFileName(tempId)
                    || !MimeMapping.GetMimeMapping(tempId).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Creating an existing folder is not an error, so this runs safely for each file.
                System.IO.Directory.CreateDirectory(imgFolder);
                file.SaveAs(imgFolder + tempId);
            }
            #endregion
            #region DeglAdding
            // The id is offered three ways, but the ViewBag value is lost on redirect and TempData
            // lasts one more request; Session["temp"] is what AddDegreeinDB reads on every degree
            // it adds.
            TempData["id"] = user.Id;

            Session["temp"] = user.Id;
            ViewBag.nyID = user.Id;
            return RedirectToAction("AddDegree");
            #endregion
        }




        public ActionResult AddDegree()
        {

            return View();
        }

        /// <summary>
        /// Binds the posted qualification and attaches it to the user created by AddNewUser in this
        /// session. With no Session["temp"], calling ToString on null throws.
        /// </summary>
        public ActionResult AddDegreeinDB(UserQualification q)
        {
            int id = int.Parse(Session["temp"].ToString());
            q.UserId = id;


            // The collection initializer calls Add on the new context's UserQualifications set, so
            // the save below inserts q.
            TFSDataBaseEntities tFSData = new TFSDataBaseEntities
            {
                UserQualifications = { q }
            };
            tFSData.SaveChanges();
            return RedirectToAction("AddDegree");
        }

        /// <summary>
        /// First throws when no qualification has this DegreeId; otherwise the row is removed and
        /// the degree page is shown again.
        /// </summary>
        public ActionResult DeleteDegree(int id)
        {

            TFSDataBaseEntities tFSData = new TFSDataBaseEntities();


            UserQualification q = tFSData.UserQualifications.First(x => x.DegreeId == id);

            tFSData.UserQualifications.Remove(q);
            tFSData.SaveChanges();
            return RedirectToAction("AddDegree");
        }
        //--------------------------

        // for AdminAssignTeacherPage
        public ActionResult assignTeacher()
        {
            ViewBag.teacher = dbEntity.Teachers;
            ViewBag.lev = dbEntity.Levels;
            ViewBag.sec = dbEntity.Sections;
            
            return View();
        }
       
        /// <summary>
        /// Looks up the subject name, section and teacher by exact name from the request; First
        /// throws if any is missing. The link row stores TeacherID as text.
        /// </summary>
        public string assignTeacherToSubject()
        {
            string lev = Request["lev"].ToString();
            string sub = Request["sub"].ToString();
            string sec = Request["sec"].ToString();
            string teacher = Request["teacher"].ToString();
            SubjectN subjectName = dbEntity.SubjectNs.First(x => x.SubjectName.Equals(sub));
             Section section = dbEntity.Sections.First(x => x.SectionName.Equals(sec));
            Teacher teach = dbEntity.Teachers.First(x => x.TeacherName.Equals(teacher));
            // SubjectSection keeps SectionID and SubjectID as strings, so the integer keys are
            // converted before comparing; e.g. section key 4 is matched as "4".
            string stringsecid = "" + section.SectionID;
            string subjectid = "" + subjectName.SubjectID;
            SubjectSection subjectSection = dbEntity.SubjectSections.First(x => x.SectionID.Equals(stringsecid) && x.SubjectID.Equals(subjectid));
            SubjectSectionTeacher subjectSectionTeacher = new SubjectSectionTeacher();
            subjectSectionTeacher.TeacherID = "" + teach.TeacherID;
            subjectSectionTeacher.SubjectSectionID = subjectSection.SubjectSectionID;
            dbEntity.SubjectSectionTeachers.Add(subjectSectionTeacher);
            dbEntity.SaveChanges();
            return "success";
        }
        
        public ActionResult addSubjectSection()
        {
            ViewBag.lev = dbEntity.Levels;
            ViewBag.sec = dbEntity.Sections;
          
            return View();
        }
        /// <summary>
        /// Creates an active SubjectSection pairing the Subject with this name and level and the
        /// named section; First throws if either lookup finds nothing.
        /// </summary>
        public string addSubjectSectionToDb()
        {
            string lev = Request["lev"].ToString();
            string sub = Request["sub"].ToString();
            string sec = Request["sec"].ToString();

            Subject subject = dbEntity.Subjects.First(n => n.SubjectName.Equals(sub) && n.SubjectLevel.Equals(lev));
                Section section = dbEntity.Sections.First(n => n.SectionName.Equals(sec));
                SubjectSection subjectSection = new SubjectSection();
                // Subject.SubjectId is already text (addSubjectDb builds it from the subject-name
                // key), while the section key is converted from its integer.
                subjectSection.SubjectID = subject.SubjectId;
                subjectSection.SectionID = section.SectionID.ToString();
                subjectSection.Status = true;
                dbEntity.SubjectSections.Add(subjectSection);
                dbEntity.SaveChanges();
            
            return "success";
        }

        /// <summary>
        /// Returns every Subject row for the given level as JSON; AllowGet lets a GET request
        /// receive it.
        /// </summary>
        public JsonResult GetSubjectName()
        {
            string lev = Request["lev"].ToString();
            var subjectName = dbEntity.Subjects.Where(n => n.SubjectLevel == lev).ToList();
            return Json(subjectName, JsonRequestBehavior.AllowGet);
        }
        public ActionResult addSubject()
        {
            ViewBag.subject = dbEntity.Subjects;
            ViewBag.s = dbEntity.SubjectNs;
            ViewBag.l = dbEntity.Levels;
            return View();
        }



        /// <summary>
        /// The new Subject takes its SubjectId from the SubjectN row with the same name, so the
        /// same subject at different levels shares one SubjectId; addSubjectSectionToDb tells them
        /// apart by name and level. The name must already exist in SubjectNs or First throws.
        /// </summary>
        public ActionResult addSubjectDb()
        {
            Subject sub = new Subject();
            sub.SubjectName = Request["sub"].ToString();
            sub.SubjectLevel = Request["lev"].ToString();
            sub.SubjectId = "" + dbEntity.SubjectNs.First(x => x.SubjectName.Equals(sub.SubjectName)).SubjectID;
            dbEntity.Subjects.Add(sub);
            dbEntity.SaveChanges();
            return RedirectToAction("addSubject");
        }

        /// <summary>
        /// Adds the name with no duplicate check; CheckSubjectName only adds a name that is not
        /// found.
        /// </summary>
        public ActionResult addSubjectNameToDb()
        {
            SubjectN subjectname = new SubjectN();
            subjectname.SubjectName = Request["sub"].ToString();
            dbEntity.SubjectNs.Add(subjectname);
            dbEntity.SaveChanges();
            return RedirectToAction("addSubject");
        }
        /// <summary>
        /// Returns true when the subject name already exists. When First finds no match it throws,
        /// and the catch adds the name and returns false, so false means the name was missing and
        /// has now been created. Any other exception from the query takes the same path.
        /// </summary>
        public JsonResult CheckSubjectName()
        {
            string sub = Request["sub"].ToString();
            SubjectN subjectname = new SubjectN();
            try
            {
                subjectname = dbEntity.SubjectNs.First(n => n.SubjectName.Equals(sub));
            }
            catch(Exception)
            {
                subjectname.SubjectName = Request["sub"].ToString();
                dbEntity.SubjectNs.Add(subjectname);
                dbEntity.SaveChanges();
                return Json(false, JsonRequestBehavior.AllowGet);
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Adds the level name as given, with no check for an existing level of the same name.
        /// </summary>
        public ActionResult addLevelNameToDb()
        {
            Level level = new Level();
            level.LevelName = Request["lev"].ToString();
            dbEntity.Levels.Add(level);
            dbEntity.SaveChanges();
            return RedirectToAction("addSubject");
        }


        public ActionResult listOfAllStudent()
        {
            ViewBag.Students = dbEntity.Students;
            return View();
        }

        public ActionResult teacherSectionList()
        {
            // Only teachers and subject-sections with Status true are offered for assignment.
            var teacher = dbEntity.Teachers.Where(n=>n.Status==true);
            ViewBag.teacher = teacher;
            var section = dbEntity.SubjectSections.Where(n => n.Status == true);
            ViewBag.section = section;
            return View();
        }

        /// <summary>
        /// Treats each numeric request key as a SubjectSectionID and its value as the TeacherID,
        /// skipping empty values. The loop stops at the first non-numeric key in Request.Params
        /// order, so only the leading run of numeric keys is read. All additions go out in one
        /// save.
        /// </summary>
        public ActionResult addSectionTeacherDb()
        {
            foreach(string key in Request.Params.AllKeys)
            {
                bool isNumber = int.TryParse(key, out int number);
                if (!isNumber)
                {
                    break;
                }
                if (!string.IsNullOrEmpty(Request[key]))
                {
                    SubjectSectionTeacher subjectSectionTeacher = new SubjectSectionTeacher();
                    subjectSectionTeacher.SubjectSectionID = number;
                    subjectSectionTeacher.TeacherID = Request[key];
                    dbEntity.SubjectSectionTeachers.Add(subjectSectionTeacher);
                }
            }
            dbEntity.SaveChanges();
            return RedirectToAction("teacherSectionList");
        }

        public ActionResult listOfAllSection()
        {
            var subjectSectionId = dbEntity.SubjectSectionTeachers.Where(n => n.TeacherID == "2").Select(n => n.SubjectSectionID);
            ViewBag.SubjectSectionId = subjectSectionId;
            ViewBag.SubjectSection = dbEntity.SubjectSections;
            ViewBag.Subject = dbEntity.Subjects;
            ViewBag.Section = dbEntity.Sections;
            
            return View();
        }
        public ActionResult studentList(int id)
        {
            // The same filter is used twice: once for the rows shown, once for just their ids.
            var studentSubjectSection = dbEntity.StudentSubjectSections.Where(n => n.SubjectSectionID == id);
            ViewBag.StudentSubjectSection = studentSubjectSection;
            var studentSubjectSectionId = dbEntity.StudentSubjectSections.Where(n => n.SubjectSectionID == id).Select(n => n.StudentSubjectSectionID);
            List<int> myid = new List<int>();
            // Enumerating runs the query; the ids are copied into a plain list so they can be kept
            // in TempData after the context is gone.
            foreach(int Id in studentSubjectSectionId)
            {
                myid.Add(Id);
            }
            // TempData["id"] is what putStudentAttendence reads on the next request; if another
            // request reads it first, that list is gone.
            TempData["id"] = myid;
            ViewBag.id = myid;
            ViewBag.Student = dbEntity.Students;
              // Every attendance row, newest lecture first, for the view's history.
              var attendence = dbEntity.StudentAttendances.OrderByDescending(n => n.LectureDateTime);
            ViewBag.oldAttendence = attendence;
            
            return View();
        }


        /// <summary>
        /// Records one attendance row per student-section of the listed section: each id in the
        /// comma-separated check value gets "P", and the ids left in the list get "A". Example:
        /// list [5, 6, 7] and check "5,7" give 5 P, 7 P and 6 A. Without the TempData list, or
        /// without a check value, the call on null throws.
        /// </summary>
        [HttpPost]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public string putStudentAttendence()
        {
            List<int> myid = new List<int>();
            myid = TempData["id"] as List<int>;
            // TempData keys ignore case, so "ID" names the same entry as "id"; writing it back
            // keeps the list for the next request, since reading TempData marks an entry for
            // removal.
            TempData["ID"] = myid;
            string ids = Request["check"]; 
            string[] data = ids.Split(',');
            foreach (string s in data)
            {
                myid.Remove(int.Parse(s));
                StudentAttendance attendence = new StudentAttendance();
                attendence.StudentSubjectSectionID = int.Parse(s);
                string date = Request["date"].ToString();
                // The date text is parsed with the server's current culture, and every row of this
                // request gets the same LectureDateTime.
                attendence.LectureDateTime = DateTime.Parse(date);
                attendence.attendance = "P";

                dbEntity.StudentAttendances.Add(attendence);
                dbEntity.SaveChanges();
            }
            foreach (int id in  myid)
            {
                StudentAttendance attendence = new StudentAttendance();
                attendence.StudentSubjectSectionID = id;
                string date = Request["date"].ToString();
                attendence.LectureDateTime = DateTime.Parse(date);
                attendence.attendance = "A";
                dbEntity.StudentAttendances.Add(attendence);
                dbEntity.SaveChanges();
            }
            return "success";
        }

        [HttpGet]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public ActionResult editStudentAttendence(DateTime d)
        {
            
            // Only rows whose LectureDateTime equals d exactly are shown for editing.
            IQueryable<StudentAttendance> attendence = dbEntity.StudentAttendances.Where(n => n.LectureDateTime == d);
            
            
            List<int> myid = new List<int>();
            // Carries the student-section id list forward again, and saves the date in TempData
            // for updateStudentAttendence.
            myid = TempData["ID"] as List<int>;
            TempData["id"] = myid;
            TempData["Date"] = d;
            ViewBag.id = myid;
            ViewBag.attendence = attendence;
            ViewBag.studentSubjectSection = dbEntity.StudentSubjectSections; 
            ViewBag.student = dbEntity.Students;
            return View();
        }

        /// <summary>
        /// Collects the ids of the attendance rows for the stored date and student-section list,
        /// marks each row named by a numeric request key "P" and every remaining collected row "A".
        /// Example: collected [10, 11, 12] with keys 10 and 12 gives 10 P, 12 P, 11 A. The same
        /// leading-numeric-keys rule as addSectionTeacherDb applies.
        /// </summary>
        public string updateStudentAttendence()
        {
            List<int> temp = new List<int>();
            List<int> myid = new List<int>();
            myid = TempData["id"] as List<int>;
            // Set by editStudentAttendence as TempData["Date"]; casting a missing entry throws.
            DateTime d = (DateTime)TempData["Date"];
            foreach (int id in myid)
            {
                 IQueryable<int> studentAttendenceID = dbEntity.StudentAttendances.Where(n => n.LectureDateTime == d && n.StudentSubjectSectionID == id).Select(n => n.StudentAttendenceID);
                foreach (int nameId in studentAttendenceID)
                {
                    temp.Add(nameId);
                }

            }
            foreach (string key in Request.Params.AllKeys)
            {
                bool isNumber = int.TryParse(key, out int number);
                if (!isNumber)
                {
                    break;
                }
                int keyId = int.Parse(key);
                // First throws if a posted key is not an existing attendance id; each change is
                // saved as soon as it is made.
                StudentAttendance attendence = dbEntity.StudentAttendances.First(x => x.StudentAttendenceID.Equals(keyId));
                temp.Remove(keyId);
                attendence.attendance = "P";
                dbEntity.SaveChanges();
            }
            foreach (int tempId in temp)
            {
                StudentAttendance attendence = dbEntity.StudentAttendances.First(x => x.StudentAttendenceID.Equals(tempId));
                attendence.attendance = "A";
                dbEntity.SaveChanges();
            }
            return "successfuly update";
        }
        //------Attendence-------------

        [HttpGet]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public ActionResult getListOfAllTeacherForAttendence()
        {

            ViewBag.SubjectSecTeacher = dbEntity.SubjectSectionTeachers;
            ViewBag.Teachers = dbEntity.Teachers; 

            return View();
        }

        /// <summary>
        /// Finds every subject-section the teacher id teaches by scanning all assignment,
        /// subject-section and subject rows, and builds three parallel lists where the same index
        /// gives the subject name, the subject-section id and the level. Example: a teacher
        /// assigned to subject-sections 8 and 9 gets values ["8", "9"].
        /// </summary>
        [HttpGet]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public ActionResult attendence(int id)
        {
            ViewBag.SubjectSecTeacher = dbEntity.SubjectSectionTeachers;
            ViewBag.SectionAttendance = dbEntity.TeacherAttendances;
            ViewBag.SubjectSection = dbEntity.SubjectSections;
            ViewBag.Subject = dbEntity.Subjects;
            ViewBag.id = "" + id;
            List<string> subject = new List<String>();
            List<string> values = new List<string>();
            List<string> level = new List<string>();
            foreach(SubjectSectionTeacher subjectsecteacher in dbEntity.SubjectSectionTeachers)
            {
                // TeacherID is stored as text, so the route id is converted before comparing.
                if (subjectsecteacher.TeacherID == "" + id)
                {
                    foreach(SubjectSection subjectSection in dbEntity.SubjectSections)
                    {
                        if(subjectsecteacher.SubjectSectionID == subjectSection.SubjectSectionID)
                        {
                           foreach(Subject sub in dbEntity.Subjects)
                            {
                                if(subjectSection.SubjectID ==sub.SubjectId)
                                {
                                    subject.Add(sub.SubjectName);
                                    values.Add(""+subjectsecteacher.SubjectSectionID);
                                    level.Add(sub.SubjectLevel);
                                    sectionId.Add("" + subjectsecteacher.SubjectSectionID);
                                    // Stops at the first subject with a matching SubjectId; since
                                    // subjects at different levels can share a SubjectId, the name
                                    // and level shown come from that first match.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
    
            ViewBag.Subjects = subject;
            ViewBag.SecId = values;
            ViewBag.Level = level;
          
              
            // putAttendence and editAttendence both read this list on the next request; only the
            // one that reads it first gets it.
            TempData["SecId"] = values;
            var oldAttendence =  dbEntity.TeacherAttendances.OrderByDescending(n => n.LectureDateTime);
            ViewBag.oldAttendence = oldAttendence;
            return View();
        }

        /// <summary>
        /// Rebuilds subject names and levels for the carried subject-section ids and lists the
        /// teacher attendance rows for exactly d. The same list is stored under two keys and the
        /// date under "date" for updateTable.
        /// </summary>
        [HttpGet]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public ActionResult editAttendence(DateTime d)
        {
            List<string> subject = new List<String>();
            List<string> level = new List<string>();
            List<string> tempList = new List<string>();
            tempList = TempData["SecId"] as List<string>;
            foreach (string secId in tempList)
            {
                foreach (SubjectSection subjectSection in dbEntity.SubjectSections)
                {
                    if (secId == ("" + subjectSection.SubjectSectionID))
                    {
                        foreach (Subject sub in dbEntity.Subjects)
                        {
                            if (subjectSection.SubjectID == sub.SubjectId)
                            {
                                subject.Add(sub.SubjectName);
                                level.Add(sub.SubjectLevel);
                                break;
                            }
                        }
                    }
                }
            }

            IQueryable<TeacherAttendance> edit = dbEntity.TeacherAttendances.Where(n => n.LectureDateTime == d);
           
            ViewBag.edit = edit;
            TempData["subjectTeacherSectionId"] = tempList;
            TempData["id"] = tempList;
            ViewBag.subject = subject;
            ViewBag.level = level;
            ViewBag.secid = tempList;
            TempData["date"] = d;
            return View();
        }
        /// <summary>
        /// Gathers the attendance rows for the stored date and each carried subject-section id,
        /// then marks rows named by numeric request keys "P" and all other gathered rows "A". Both
        /// lists come from the same list editAttendence stored, so the positional check matches at
        /// each step.
        /// </summary>
        [HttpPost]
        public string updateTable()
        {
            int counter = 0;
            List<int> temp = new List<int>();
            List<string> id = new List<string>();
            List<string> subId = new List<string>();
            id = TempData["id"] as List<string>;
            subId = TempData["subjectTeacherSectionId"] as List<string>;
            // TempData keys ignore case, so this reads the entry editAttendence stored as "date";
            // a missing entry makes the cast throw.
            DateTime d = (DateTime)TempData["Date"];
            foreach (string subjectId in subId)
            {
                if (subjectId.ToString() == id[counter])
                {
                    int sectionTeacherId = int.Parse(subjectId);
                    IQueryable<int> TeacherAttendanceId = dbEntity.TeacherAttendances.Where(n => n.LectureDateTime == d && n.SubjectTeacherSectionID == sectionTeacherId).Select(n => n.TeacherAttendanceID);
                    foreach (int val in TeacherAttendanceId)
                    {
                        temp.Add(val);
                    }
                    counter++;
                }
            }
            foreach (string key in Request.Params.AllKeys)
            {
                bool isNumber = int.TryParse(key, out int number);
                if (!isNumber)
                {
                    break;
                }

                int keyId = int.Parse(key);
                TeacherAttendance atte = dbEntity.TeacherAttendances.First(x => x.TeacherAttendanceID.Equals(keyId));
                temp.Remove(keyId);
                atte.Attendance = "P";
                dbEntity.SaveChanges();
            }
            foreach (int tempId in temp)
            {
                TeacherAttendance atte = dbEntity.TeacherAttendances.First(x => x.TeacherAttendanceID.Equals(tempId));
                atte.Attendance = "A";
                dbEntity.SaveChanges();
            }
            return "successfully update";
        }


        /// <summary>
        /// Takes the comma-separated subject-section ids in check as present, adding a row for each
        /// and removing it from the carried list; the ids left in that list get "A" rows for the
        /// same date.
        /// </summary>
        [HttpPost]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public string putAttendence(DateTime date)
        {
            List<string> values = new List<string>();
            string val = "";
            values = TempData["SecId"] as List<string>;
            string ids = Request["check"];//fetching the presents ids from the request
            string[] data = ids.Split(',');
            foreach (string s in data)
            {
                if (values.Contains(s))
                {
                    values.Remove(s);
                }
                // The ids are appended with no separator, so checks "8" and "9" return "89".
                val = val + s;
                TeacherAttendance attendence = new TeacherAttendance();
                attendence.SubjectTeacherSectionID = int.Parse(s);
                attendence.Attendance = "p";
                attendence.LectureDateTime = date;
                attendence.TeacherAttendanceID = 21;
                dbEntity.TeacherAttendances.Add(attendence);
                dbEntity.SaveChanges();
            }
            foreach (string s in values)
            {
                TeacherAttendance attendenceA = new TeacherAttendance();
                attendenceA.Attendance = "A";
                attendenceA.LectureDateTime = date;
                attendenceA.SubjectTeacherSectionID = int.Parse(s);
                attendenceA.TeacherAttendanceID = 31;
                dbEntity.TeacherAttendances.Add(attendenceA);
                dbEntity.SaveChanges();
            }
            return val;
        }
        /// <summary>
        /// For each teacher id in check, adds a "P" row for the date to every subject-section that
        /// teacher is assigned to. No absent rows are written, and all additions are saved
        /// together.
        /// </summary>
        [HttpPost]
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public string putAttendenceAllTeacher(DateTime date)
        {
            string val = "";
            int Id = 11;
            string ids = Request["check"];
            string[] data = ids.Split(',');
            foreach (string s in data)
            {
                foreach (SubjectSectionTeacher sectionTeacher in dbEntity.SubjectSectionTeachers)
                {
                    if (sectionTeacher.TeacherID.Equals(s))
                    {
                        TeacherAttendance attendence = new TeacherAttendance();
                        attendence.Attendance = "P";
                        attendence.SubjectTeacherSectionID = sectionTeacher.SubjectSectionID;
                        attendence.TeacherAttendanceID = Id++;
                        attendence.LectureDateTime = date;
                        dbEntity.TeacherAttendances.Add(attendence);
                    }
                }

            }
            dbEntity.SaveChanges();
            return val;
        }
        //-----------   Block  ---------

        public ActionResult Block()
        {
            return View();
        }
        //-------------- Activate--------------
        public ActionResult Activate()
        {
            return View();
        }

        public ActionResult ViewAllUser()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // The comparison with "ADMIN" is exact, which matches the upper-cased designation
            // AddNewUser stores.
            var list = entities.Users.Where(x => x.Designation != "ADMIN").ToList();

            return View(list);
        }

        //------------------ Edit & Update User

        public ActionResult EditUser(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // First throws when no user has this id.
            User u = entities.Users.First(x => x.Id == id);
            return View(u);
        }

        /// <summary>
        /// Saves a posted User over the stored one. A blank password keeps the stored hash; any
        /// other value is hashed first. Marking the object Modified writes every mapped column from
        /// the posted values.
        /// </summary>
        public ActionResult Edit(User u)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Reading only the Password column leaves no tracked User with this key in the
            // context, so attaching the posted object below does not clash with one.
            u.Password = string.IsNullOrEmpty(u.Password) ? entities.Users.Where(x => x.Id == u.Id).Select(x => x.Password).First() : PasswordHash.Hash(u.Password);
            entities.Entry(u).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entities.SaveChanges();

            return View("ViewAllUser", entities.Users.Where(x => x.Designation != "ADMIN").ToList());
        }
        //-------------------------------------

        public ActionResult BlockUser(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // An unknown id changes nothing, and the user list is still shown.
            User u = entities.Users.FirstOrDefault(x => x.Id == id);
            if (u != null)
            {
                // "BLOCK" replaces the state; ActivateUser restores "ACTIVE", the value AddNewUser
                // sets.
                u.State = "BLOCK";

                entities.Entry(u).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                entities.SaveChanges();
            }
            return View("ViewAllUser", entities.Users.Where(x => x.Designation != "ADMIN").ToList());
        }



        public ActionResult ActivateUser(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            User u = entities.Users.FirstOrDefault(x => x.Id == id);
            if (u != null)
            {
                u.State = "ACTIVE";

                entities.Entry(u).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                entities.SaveChanges();
            }
            return View("ViewAllUser", entities.Users.Where(x => x.Designation != "ADMIN").ToList());
        }

        public ActionResult ViewAUser()
        {
            return View();
        }

        public ActionResult ViewSpecificUser(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // An unknown id passes a null model to the view.
            User u = entities.Users.FirstOrDefault(x => x.Id == id);
            return View(u);
        }
        //ViewAnnouncement
        public ActionResult ViewAllAnnouncement()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.Announcements.ToList());
        }

        public ActionResult EditAnnouncement(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Announcement a = entities.Announcements.First(x => x.AnnouncementID == id);
            return View(a);
        }
        public ActionResult SaveEditAnnouncement(Announcement a)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Attaches the posted announcement and writes all of its columns; its key picks the
            // row to overwrite.
            entities.Entry(a).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entities.SaveChanges();

            return View("ViewAllAnnouncement", entities.Announcements.ToList());
        }
        public ActionResult DeleteAnnouncement(int  id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // First throws when no announcement has this id.
            Announcement a = entities.Announcements.First(it => it.AnnouncementID == id);
            entities.Announcements.Remove(a);
            entities.SaveChanges();
            return View("ViewAllAnnouncement", entities.Announcements.ToList());
        }

        /// <summary>
        /// Returns true when the name is unusable: it is blank, or a user already has that NameID.
        /// </summary>
        public JsonResult CheckUserName() ////AddUser Valid Check
        {
            bool taken = false;
            string UserName = Request["UserName"];

            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            var data = entities.Users.Where(x => x.NameID == UserName).Select(x => x.NameID).FirstOrDefault();
            if ((data != null) || string.IsNullOrWhiteSpace(UserName))
            {
                taken = true;
            }
            else
            {
                taken = false;
            }
            return Json(taken, JsonRequestBehavior.AllowGet);
        }
    }
}
