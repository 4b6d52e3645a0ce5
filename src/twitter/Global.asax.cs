/*
 * Registers the global MVC filters once, when the application starts.
 */
using System.Web.Mvc;

namespace twitter
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
        }
    }
}
