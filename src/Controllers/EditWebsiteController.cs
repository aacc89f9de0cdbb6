/*
 * Serves the admin pages that list, add, edit and delete the site's About, Course, Event, Faculty,
 * Feedback and News records, with Contact pages that edit the same About rows. The actions share
 * no state: each one builds a new TFSDataBaseEntities context, works on it and leaves it. Add
 * pages follow a form-then-post flow: a GET action shows the empty form, and its POST partner
 * copies the bound fields into a new entity, saves it and redirects. Edit actions load one row by
 * key into a form, and the matching Save action writes the posted object back. Save and delete
 * actions then render the list view again from a fresh query.
 */
using EADWebTeacherFacilitationSystem.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Web;
using System.Web.Mvc;

namespace EADWebTeacherFacilitationSystem.Controllers
{
    /// <summary>
    /// Holds no fields, so no tracked entity or context lasts from one request to the next, and
    /// each action sees only what is in the database when it runs.
    /// </summary>
    public class EditWebsiteController : Controller
    {
        /// <summary>
        /// Renders the default view with no model; the data-bound pages are the actions below.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        #region About Editor Functions

        public ActionResult About()
        {
            // Loads every About row, so the list view receives all of them, or an empty list when
            // the table is empty.
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.Abouts.ToList());
        }

        [HttpGet()]
        public ActionResult EditAbout(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // First throws InvalidOperationException when no row has this id, so an unknown id
            // fails the request instead of showing an empty form. Because id is a non-nullable
            // int, a request that supplies no id is rejected by MVC before this line runs.
            About update = entities.Abouts.First(x => x.Id == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditAbout(About UpdatedAbout)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Setting the state to Modified attaches the posted object under the key sent back by
            // the form and marks every mapped property as changed. A property the form does not
            // post is therefore saved as its bound default, such as null for a string. If no row
            // has that key, the update affects zero rows and SaveChanges raises a concurrency
            // exception.
            entities.Entry(UpdatedAbout).State = EntityState.Modified;
            entities.SaveChanges();
            // The list is read after SaveChanges, so the About view shown here already contains
            // the edit.
            return View("About", entities.Abouts.ToList());
        }
        #endregion

        #region Course Setting Functions

        [HttpGet()]
        public ActionResult AddCourse()
        {
            return View();
        }

        [HttpPost()]
        public ActionResult AddNewCourse(string title, string description, string instructor, string timings,
            string duration, string fee)
        {
            // Each form value is copied straight onto the new entity with no checks, so an empty
            // or missing field is stored as an empty string or null.
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Course course = new Course();
            course.CourseTitle = title;
            course.CourseDescription = description;
            course.CourseInstructor = instructor;
            course.ClassTimings = timings;
            course.CourseDuration = duration;
            course.CourseFee = fee;
            entities.Courses.Add(course);
            // Saving before the redirect means the Course list requested next already includes the
            // new row.
            entities.SaveChanges();
            // A redirect, not a rendered view, so refreshing the page that follows requests the
            // list again instead of re-posting the add form.
            return RedirectToAction("Course", entities.Courses.ToList());
        }

        public ActionResult Course()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.Courses.ToList());
        }

        [HttpPost()]
        public ActionResult EditCourse(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Course update = entities.Courses.First(x => x.CourseId == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditCourse(Course UpdatedCourse)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Same full-row update as SaveEditAbout: any Course property missing from the form is
            // overwritten with its default.
            entities.Entry(UpdatedCourse).State = EntityState.Modified;
            entities.SaveChanges();
            return View("Course", entities.Courses.ToList());
        }

        [HttpPost()]
        public ActionResult DeleteCourse(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // First throws when no course has this id, so the request fails before Remove and
            // nothing is deleted.
            Course delete = entities.Courses.First((it) => it.CourseId == id);
            entities.Courses.Remove(delete);
            // Remove only marks the row for deletion; the DELETE reaches the database when this
            // call runs, and the list below is read afterwards.
            entities.SaveChanges();
            return View("Course", entities.Courses.ToList());
        }
        #endregion

        #region Event Settings Functions

        [HttpGet()]
        public ActionResult AddEvent()
        {
            return View();
        }

        [HttpPost()]
        public ActionResult AddNewEvent(string title, string description, DateTime date, string location)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            EventOfInstitute eventOfInstitute = new EventOfInstitute();
            eventOfInstitute.EventTitle = title;
            eventOfInstitute.EventDescription = description;
            eventOfInstitute.EventDate = date;
            eventOfInstitute.EventLocation = location;
            entities.EventOfInstitutes.Add(eventOfInstitute);
            entities.SaveChanges();
            // Redirects to Events after saving, so the new event appears there and a refresh does
            // not add it a second time.
            return RedirectToAction("Events", entities.EventOfInstitutes.ToList());
        }

        public ActionResult Events()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.EventOfInstitutes.ToList());
        }

        [HttpPost()]
        public ActionResult EditEvent(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Throws InvalidOperationException when no event has this id, which ends the request
            // without rendering the edit form.
            EventOfInstitute update = entities.EventOfInstitutes.First(x => x.EventId == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditEvent(EventOfInstitute UpdatedEvent)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Writes every mapped EventOfInstitute property from the posted object, including
            // EventDate as the form bound it.
            entities.Entry(UpdatedEvent).State = EntityState.Modified;
            entities.SaveChanges();
            return View("Events", entities.EventOfInstitutes.ToList());
        }

        [HttpPost()]
        public ActionResult DeleteEvent(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Loads the tracked entity first, because Remove needs an entity the context tracks;
            // an unknown id throws here.
            EventOfInstitute delete = entities.EventOfInstitutes.First((it) => it.EventId == id);
            entities.EventOfInstitutes.Remove(delete);
            entities.SaveChanges();
            return View("Events", entities.EventOfInstitutes.ToList());
        }
        #endregion

        #region Faculty Setting Functions

        [HttpGet()]
        public ActionResult AddFaculty()
        {
            return View();
        }

        [HttpPost()]
        public ActionResult AddNewFaculty(string designation, string name, string description, string facebook,
            string googleplus, string twitter, string instagram)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Faculty faculty = new Faculty();
            // The parameters are bound by name from the form, so a field named differently in the
            // view arrives as null and is stored as null.
            faculty.FacultyDesignation = designation;
            faculty.FacultyDescription = description;
            faculty.FacultyName = name;
            faculty.FacebookID = facebook;
            faculty.GooglePlusID = googleplus;
            faculty.TwitterID = twitter;
            faculty.InstagramID = instagram;
            entities.Faculties.Add(faculty);
            entities.SaveChanges();
            return RedirectToAction("Faculty", entities.Faculties.ToList());
        }

        public ActionResult Faculty()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.Faculties.ToList());
        }

        [HttpPost()]
        public ActionResult EditFaculty(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Faculty update = entities.Faculties.First(x => x.FacultyId == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditFaculty(Faculty UpdatedFaculty)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // As with the other save actions, social IDs left out of the form are cleared, because
            // every property is marked modified.
            entities.Entry(UpdatedFaculty).State = EntityState.Modified;
            entities.SaveChanges();
            return View("Faculty", entities.Faculties.ToList());
        }

        [HttpPost()]
        public ActionResult DeleteFaculty(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Deletes a single faculty row by FacultyId; First throws if that id is absent.
            Faculty delete = entities.Faculties.First((it) => it.FacultyId == id);
            entities.Faculties.Remove(delete);
            entities.SaveChanges();
            return View("Faculty", entities.Faculties.ToList());
        }
        #endregion

        #region Feedbacks Settings Functions

        [HttpGet()]
        public ActionResult AddFeedback()
        {
            return View();
        }

        [HttpPost()]
        public ActionResult AddNewFeedback(string name, string email, string subject, string comment)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Feedback feedback = new Feedback();
            feedback.PersonName = name;
            feedback.PersonEmail = email;
            feedback.FeedbackSubject = subject;
            feedback.Comment = comment;
            entities.Feedbacks.Add(feedback);
            entities.SaveChanges();
            // Unlike the other add actions, this one redirects to the Index action of the
            // TeacherSystem controller, not to the Feedback list.
            return RedirectToAction("Index", "TeacherSystem");
        }

        public ActionResult Feedback()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.Feedbacks.ToList());
        }

        [HttpPost()]
        public ActionResult EditFeedback(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Opens a stored feedback entry for editing; an unknown FeedbackId throws.
            Feedback update = entities.Feedbacks.First(x => x.FeedbackId == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditFeedback(Feedback UpdatedFeedback)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // The whole Feedback row, including PersonEmail, is replaced by the posted values.
            entities.Entry(UpdatedFeedback).State = EntityState.Modified;
            entities.SaveChanges();
            return View("Feedback", entities.Feedbacks.ToList());
        }

        [HttpPost()]
        public ActionResult DeleteFeedback(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            Feedback delete = entities.Feedbacks.First((it) => it.FeedbackId == id);
            entities.Feedbacks.Remove(delete);
            entities.SaveChanges();
            return View("Feedback", entities.Feedbacks.ToList());
        }
        #endregion

        #region News Settings Functions

        [HttpGet()]
        public ActionResult AddNews()
        {
            return View();
        }

        [HttpPost()]
        public ActionResult AddNewNews(string title, string description, DateTime date)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // News is both the entity type and the name of the News action below, so inside this
            // class the type name refers to the entity.
            News news = new News();
            news.NewsTitle = title;
            news.NewsDescription = description;
            // date binds as a non-nullable DateTime, so the request is rejected when no valid date
            // is posted.
            news.NewsDate = date;
            entities.News.Add(news);
            entities.SaveChanges();
            return RedirectToAction("News", entities.News.ToList());
        }

        public ActionResult News()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            return View(entities.News.ToList());
        }

        [HttpPost()]
        public ActionResult EditNews(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Throws when no News row has this NewsId.
            News update = entities.News.First(x => x.NewsId == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditNews(News UpdatedNews)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Replaces every mapped News column with the posted values.
            entities.Entry(UpdatedNews).State = EntityState.Modified;
            entities.SaveChanges();
            return View("News", entities.News.ToList());
        }

        [HttpPost()]
        public ActionResult DeleteNews(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // An unknown NewsId throws here, so no row is removed and the list is not shown.
            News delete = entities.News.First((it) => it.NewsId == id);
            entities.News.Remove(delete);
            entities.SaveChanges();
            return View("News", entities.News.ToList());
        }
        #endregion

        #region Contact Setting Functions
        public ActionResult Contact()
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Contact details are read from the About table, so this page lists the same rows the
            // About page shows.
            return View(entities.Abouts.ToList());
        }

        [HttpGet()]
        public ActionResult EditContact(int id)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Loads the same About row that EditAbout loads, so edits made here and there change
            // one shared record.
            About update = entities.Abouts.First(x => x.Id == id);
            return View(update);
        }

        [HttpPost()]
        public ActionResult SaveEditContact(About UpdatedContact)
        {
            TFSDataBaseEntities entities = new TFSDataBaseEntities();
            // Saves through the About set, so any About field the contact form does not post is
            // written back as its default value.
            entities.Entry(UpdatedContact).State = EntityState.Modified;
            entities.SaveChanges();
            return View("Contact", entities.Abouts.ToList());
        }
        #endregion


    }
}
