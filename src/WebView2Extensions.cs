using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Obsalin.Class
{
    public static class WebView2Extensions
    {
        // Every request that matches one of the urls is answered with an empty 404, so it never loads.
        public static void InitFilterUrl(this WebView2 browser, string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (var url in urls)
            {
                browser.CoreWebView2.AddWebResourceRequestedFilter(url, context);
            }
            browser.CoreWebView2.WebResourceRequested += (sender, e) =>
                e.Response = browser.CoreWebView2.Environment.CreateWebResourceResponse(null, 404, "Not Found", "");
        }
    }
}
