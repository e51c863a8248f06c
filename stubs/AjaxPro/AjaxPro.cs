// AjaxPro stand-in: AjaxPro is served by no package registry, so this is a small working
// replacement with only what WeeklyPollDemoWebApps calls: the [AjaxMethod] attribute,
// Utility.RegisterTypeForAjax, and the handler (ajaxpro.ashx in Web.config) that runs the methods.
using System;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace AjaxPro
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }

    public static class Utility
    {
        // Adds to the current page a JavaScript object named by the type's full name, with one
        // function for each [AjaxMethod] method; each posts to the handler and returns its answer.
        public static void RegisterTypeForAjax(Type type)
        {
            string url = VirtualPathUtility.ToAbsolute("~/ajaxpro.ashx") + "?type="
                + HttpUtility.UrlEncode(type.AssemblyQualifiedName) + "&method=";

            StringBuilder script = new StringBuilder("(function () { var o = window;");

            foreach (string name in type.FullName.Split('.'))
                script.Append(" o = o['" + name + "'] = o['" + name + "'] || {};");

            // The generated functions send no arguments and the handler invokes with null, so only
            // parameterless methods work, unlike AjaxPro, which passes arguments.
            foreach (MethodInfo method in type.GetMethods())
            {
                if (method.IsDefined(typeof(AjaxMethodAttribute), true))
                    script.Append(" o." + method.Name + " = function () { var x = new XMLHttpRequest(); x.open('POST', '"
                        + url + method.Name + "', false); x.send(); return x.responseText; };");
            }

            Page page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterClientScriptBlock(type, "AjaxPro", script.Append(" })();").ToString(), true);
        }
    }

    // Creates the type named in the query string and invokes its [AjaxMethod] method, with the session.
    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            Type type = Type.GetType(context.Request.QueryString["type"], true);
            MethodInfo method = type.GetMethod(context.Request.QueryString["method"] ?? string.Empty);

            if (method == null || !method.IsDefined(typeof(AjaxMethodAttribute), true))
                throw new HttpException(404, "No such AjaxMethod.");

            object result = method.Invoke(Activator.CreateInstance(type), null);

            if (result != null)
                context.Response.Write(result);
        }
    }
}
