/*
 * Runs the site for the tests and drives it over HTTP as a browser would. The fixture runs
 * start.sh from the repository root, then asks for LastPage.aspx once a second until it answers,
 * for at most five minutes. When it is disposed, it kills the started process tree. Browser keeps
 * cookies so that ASP.NET session and sign-in state carry across requests. It also keeps the last
 * page's HTML, because each post sends that page's hidden fields back; callback answers are not
 * pages, so they never replace it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace WeeklyPollDemoWebApps.Tests
{
    // Starts the site with the README's start command, waits until it answers, and stops all that it started.
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Climbs four folders from the test output folder, e.g. from
        /// tests/bin/Debug/&lt;framework&gt;/, to the folder that holds start.sh and src.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        readonly Process _site;

        public SiteFixture()
        {
            _site = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = Root });
            Browser browser = new Browser();
            // Errors are swallowed only while the deadline has not passed and the site process is
            // still alive; past either, the exception leaves the constructor and the tests fail
            // instead of waiting.
            for (DateTime end = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
            {
                try
                {
                    browser.Get("LastPage.aspx");
                    return;
                }
                catch (Exception) when (DateTime.Now < end && !_site.HasExited)
                {
                }
            }
        }

        public void Dispose()
        {
            // Passing true kills the whole process tree, so servers started by start.sh stop as
            // well.
            _site.Kill(true);
        }
    }

    /// <summary>
    /// The "Site" name ties this to [Collection("Site")] on SiteTests: xUnit then starts one site
    /// for all those tests and runs them one after another.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    // One visitor: keeps its cookies and the last page, and posts back as a browser does.
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient _client;
        string _html;

        public Browser()
        {
            _client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies })
            {
                BaseAddress = new Uri("http://localhost:1566/"),
                Timeout = TimeSpan.FromMinutes(3)
            };
        }

        public string Get(string page)
        {
            // GetStringAsync throws on a non-success status, and the fixture's retry loop relies
            // on this to tell when the site is ready.
            return _html = _client.GetStringAsync(page).Result;
        }

        // The last page's hidden fields with these name, value pairs: a postback, or a callback with __CALLBACKID.
        public string Post(string page, params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // The pattern needs the attributes in the order type, name, id, value; hidden inputs
            // written any other way are not sent back.
            foreach (Match hidden in Regex.Matches(_html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[hidden.Groups[1].Value] = hidden.Groups[2].Value;
            // Fields alternate name and value, and a given name overrides a hidden field of the
            // same name; an odd count makes fields[i + 1] throw.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];

            string answer = Send(page, new FormUrlEncodedContent(form));
            if (!form.ContainsKey("__CALLBACKID"))
                _html = answer;
            return answer;
        }

        public string Send(string page, HttpContent content)
        {
            HttpResponseMessage response = _client.PostAsync(page, content).Result;
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStringAsync().Result;
        }

        public string Callback(string page, string target, string argument)
        {
            // For example, Callback("Poll.aspx", "PollControl1", "1:2") posts
            // __CALLBACKID=PollControl1 and __CALLBACKPARAM=1:2 along with the last page's hidden
            // fields.
            return Post(page, "__CALLBACKID", target, "__CALLBACKPARAM", argument);
        }
    }
}
