/*
 * Serves the public site pages. Each action opens a new entity context and stores in session
 * whichever News, event or course lists its view reads. It then passes the page's main data as the
 * model. The single-item actions find one row by id and fall back to the Error404 view when none
 * matches.
 */
using EADWebTeacherFacilitationSystem.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace EADWebTeacherFacilitationSystem.Controllers
{
    public class WebsiteController : Controller
    {
        // GET: Website
        public ActionResult Blog()
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["events"] = ent.EventOfInstitutes.ToList();
            return View(ent.News.ToList());

        }
        public ActionResult Contact()
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            return View(ent.Abouts.ToList());
        }
        public ActionResult Course()
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["events"] = ent.EventOfInstitutes.ToList();
            Session["courses"] = ent.Courses.ToList();
            return View();
        }
        public ActionResult Gallery()
        {
            return View();
        }
        public ActionResult Scholarship()
        {
            return View();
        }

        // GET: Website
        public ActionResult BlogSingle(int id)
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["news"] = ent.News.ToList();
            Session["events"] = ent.EventOfInstitutes.ToList();
            // Loads every News row and scans all of them. If more than one row had this id, the
            // last match would be kept.
            var x = ent.News.ToList();

            News td = null;
            foreach (var item in x)
            {
                if (item.NewsId == id)
                {
                    td = item;
                }
            }
            if (td != null)
            {
                return View(td);
            }
            else
            {
                // An unknown id renders the Error404 view directly instead of redirecting to the
                // Error404 action.
                return View("Error404");
            }
        }
        // GET: Website
        public ActionResult EventsSingle(int id)
        {

            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["news"] = ent.News.ToList();
            Session["events"] = ent.EventOfInstitutes.ToList();
            // Same lookup as BlogSingle, run over EventOfInstitutes and matched on EventId.
            var x = ent.EventOfInstitutes.ToList();

            EventOfInstitute td = null;
            foreach (var item in x)
            {
                if (item.EventId == id)
                {
                    td = item;
                }
            }
            if (td != null)
            {
                return View(td);
            }
            else
            {
                return View("Error404");
            }
        }
        // GET: Website
        public ActionResult CourseSingle(int id)
        {

            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["courses"] = ent.Courses.ToList();
            Session["news"] = ent.News.ToList();


            // Only the id is passed as the model. No lookup happens here, so this action never
            // turns an unknown id into Error404.
            return View(id);
        }
        public ActionResult Error404()
        {
            return View();
        }
        public ActionResult Events()
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            Session["news"] = ent.News.ToList();
            // News goes into session, while the event list itself is the model.
            return View(ent.EventOfInstitutes.ToList());
        }
    }
}
