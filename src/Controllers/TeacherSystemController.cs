/*
 * Serves the site's landing page and the sign-in flow. Index resets the session, fills it with the
 * public content lists and renders the About rows as the model. LogIn checks a name and password
 * against the Users table and sends the user to the Admin, Teacher or Student area according to
 * their designation.
 */
using EADWebTeacherFacilitationSystem.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace EADWebTeacherFacilitationSystem.Controllers
{
    public class TeacherSystemController : Controller
    {
        public ActionResult Index()
        {


            Session.Clear();
            Session.Abandon();
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["news"] = ent.News.ToList();
            Session["events"] = ent.EventOfInstitutes.ToList();
            Session["courses"] = ent.Courses.ToList();
            Session["faculty"] = ent.Faculties.ToList();
            Session["feedback"] = ent.Feedbacks.ToList();


            return View(ent.Abouts.ToList());
        }
        public ActionResult signIn()
        {
            return View();
        }
        [HttpPost]
        public ActionResult LogIn(string inputName, string inputPassword)
        {
            ViewBag.InvalidLogin = 0;

            var ent = new TFSDataBaseEntities();

            // Rows are filtered by name inside the query and then loaded, because
            // PasswordHash.Verify runs in memory on each loaded row. If several rows share the
            // name, the first one whose stored hash matches is used.
            User user = ent.Users.Where(x => x.NameID == inputName).ToList().FirstOrDefault(x => PasswordHash.Verify(inputPassword, x.Password));

            if (user != null)
            {
                Session["userID"] = user.Id;
                Session["type"] = user.Designation;
                Session["name"] = user.NameID;


                var Designation = user.Designation;
                var State = user.State;

                // The comparisons are exact and case-sensitive. For example, "ADMIN" with "ACTIVE"
                // redirects to Admin/Index, while "admin" falls through.
                if (Designation.Equals("ADMIN") && State.Equals("ACTIVE"))
                {
                    return RedirectToAction("Index", "Admin");
                }
                else if (Designation.Equals("TEACHER") && State.Equals("ACTIVE"))
                {
                    return RedirectToAction("Index", "Teacher");
                }
                else if (Designation.Equals("STUDENT") && State.Equals("ACTIVE"))
                {
                    return RedirectToAction("Index", "Student");
                }
            }
            // Reached when no row matches, or when the designation and state fit none of the three
            // branches. It re-renders this action's own view.
            return View();
        }
    }
}
