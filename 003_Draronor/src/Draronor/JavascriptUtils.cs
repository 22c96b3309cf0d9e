/*
 * Script run in the instructions page after it loads: it writes the app's version into every
 * element of the page with the class "app-version".
 */
namespace Draronor
{
    public static class JavascriptUtils
    {
        public static string GetJavascriptHtmlVersionInjectorCode()
        {
            string version = JalviNo.PlatformHelper.GetVersion() ?? "";
            // The version goes into a single-quoted JavaScript string, so backslashes and quotes
            // are escaped.
            string quoted = version.Replace("\\", "\\\\").Replace("'", "\\'");

            return "(function() {" +
                   " var nodes = document.getElementsByClassName('app-version');" +
                   " for (var i = 0; i < nodes.length; i++) { nodes[i].textContent = '" + quoted + "'; }" +
                   " })();";
        }
    }
}
