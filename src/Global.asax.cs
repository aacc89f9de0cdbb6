using System.Transactions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace EADWebTeacherFacilitationSystem
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.IgnoreRoute("{resource}.svc/{*pathInfo}");
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "TeacherSystem", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_BeginRequest()
        {
            // Mono's WCF leaves an ambient transaction on the thread a service call ran on: no later request joins it
            Transaction.Current = null;
        }
    }
}
