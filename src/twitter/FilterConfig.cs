/*
 * Adds MVC's HandleErrorAttribute as a global filter, so it applies to every controller action.
 */
namespace twitter
{
    using System.Web.Mvc;

    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
