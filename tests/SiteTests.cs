/*
 * Each test checks the running site's HTML answers with string and regex matches. Separate Browser
 * objects stand for separate visitors with their own cookies, so a test can show that per-session
 * state stays with one visitor and a fresh visitor starts clean. The upload test reads the upload
 * folder from src/Web.config and then checks the saved files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace WeeklyPollDemoWebApps.Tests
{
    /// <summary>
    /// Shares the one SiteFixture site, and runs serially with the other tests, so one test's votes
    /// cannot land between another's reads.
    /// </summary>
    [Collection("Site")]
    public class SiteTests
    {
        #region Helping Methods

        static string[] Products(string html)
        {
            // Matches cells whose text begins with a capital letter, so numeric cells are skipped;
            // element 0 is the first product shown.
            return Regex.Matches(html, "<td>([A-Z][^<]*)</td>").Select(m => m.Groups[1].Value).ToArray();
        }

        static int[] Totals(string html)
        {
            // A choiceStyle cell followed directly by a numeric cell gives that number; e.g. <td
            // class="choiceStyle">A</td><td>7</td> gives 7. It gives an empty array when the
            // answer shows radios and no totals.
            return Regex.Matches(html, "<td class=\"choiceStyle\">[^<]*</td><td>(\\d+)</td>").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        }

        #endregion

        [Fact]
        public void LastPageShowsTheCheckedCheckboxInPanel()
        {
            Assert.Matches("<div id=\"pn1\">\\s*<input type=\"checkbox\" Checked/>\\s*</div>", new Browser().Get("LastPage.aspx"));
        }

        [Fact]
        public void PollShowsChoicesThenCountsAVoteForThatChoiceAlone()
        {
            Browser voter = new Browser();
            voter.Get("Poll.aspx");
            // The test expects later empty-argument callbacks from this voter to answer with
            // totals. An argument with no colon must then leave every total unchanged.
            voter.Callback("Poll.aspx", "PollControl1", "1:2");
            int[] before = Totals(voter.Callback("Poll.aspx", "PollControl1", ""));
            Assert.Equal(before, Totals(voter.Callback("Poll.aspx", "PollControl1", "no colon")));

            Browser visitor = new Browser();
            visitor.Get("Poll.aspx");
            // A fresh visitor's first callback must show the question and radios with ids such as
            // "1:1", and no totals.
            string poll = visitor.Callback("Poll.aspx", "PollControl1", "undefined");
            Assert.Contains("Which language do you write your web pages in?", poll);
            Assert.Contains("<input type=\"radio\" name=\"pollChoiceRadio\" id=\"1:1\"/>", poll);
            Assert.Empty(Totals(poll));

            visitor.Callback("Poll.aspx", "PollControl1", "1:1");
            int[] after = Totals(visitor.Callback("Poll.aspx", "PollControl1", ""));
            // Only the first total rises by one, e.g. {3, 5, 2} becomes {4, 5, 2}. The array
            // comparison also requires exactly three choices.
            Assert.Equal(new[] { before[0] + 1, before[1], before[2] }, after);
        }

        [Fact]
        public void GridPagesAndKeepsThePageInSession()
        {
            Browser browser = new Browser();
            Assert.Equal("Chai", Products(browser.Get("GridViewDelima.aspx"))[0]);
            // "Page$3" is GridView's paging argument for page 3. Loading the page again with the
            // same cookies must still show page 3, while a new visitor gets page 1.
            Assert.Equal("Queso Cabrales", Products(browser.Post("GridViewDelima.aspx", "__EVENTTARGET", "gvProducts", "__EVENTARGUMENT", "Page$3"))[0]);
            Assert.Equal("Queso Cabrales", Products(browser.Get("GridViewDelima.aspx"))[0]);
            Assert.Equal("Chai", Products(new Browser().Get("GridViewDelima.aspx"))[0]);
        }

        [Fact]
        public void ErrorButtonsAnswerWithTheStyledErrorTable()
        {
            Browser browser = new Browser();
            browser.Get("TestingSessionErrors.aspx");
            // Posting a button's name with any value makes ASP.NET raise that button's click. The
            // answer must be the error table with its stylesheet.
            string error = browser.Post("TestingSessionErrors.aspx", "Button1", "x");
            Assert.Contains("Stylesheet1.css", error);
            Assert.Contains("UserName is null", error);
            Assert.Contains("<span class=\"resolution\"> Please log on to the system to start a new session </span>", error);

            // The page is loaded again because the previous Post stored the error answer, and
            // Button4 needs the real page's hidden fields.
            browser.Get("TestingSessionErrors.aspx");
            Assert.Contains("The database does not exist.", browser.Post("TestingSessionErrors.aspx", "Button4", "x"));
        }

        [Fact]
        public void UploadSavesEachFileIntoTheUploadFolder()
        {
            // Single throws if the UploadFolder key is missing or appears more than once.
            string folder = XDocument.Load(Path.Combine(SiteFixture.Root, "src/Web.config")).Descendants("add")
                .Single(a => (string)a.Attribute("key") == "UploadFolder").Attribute("value").Value;
            string[] paths = { Path.GetTempFileName(), Path.GetTempFileName() };
            File.WriteAllText(paths[0], "first file");
            File.WriteAllText(paths[1], "second file");

            Browser browser = new Browser();
            browser.Get("UploadMultipleFiles.aspx");
            // The argument lists local file paths, each followed by "|"; the site reads them
            // itself, so the test and the site must share a file system.
            Assert.Contains("Completed!", browser.Callback("UploadMultipleFiles.aspx", "__Page", paths[0] + "|" + paths[1] + "|"));
            Assert.Equal("first file", File.ReadAllText(Path.Combine(folder, Path.GetFileName(paths[0]))));
            Assert.Equal("second file", File.ReadAllText(Path.Combine(folder, Path.GetFileName(paths[1]))));

            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new StringContent("third file"), "file", "third.txt");
            // A new Guid name means the assertion reads a file written by this run.
            string fourth = Guid.NewGuid() + ".txt";
            form.Add(new StringContent("fourth file"), "file", fourth);
            browser.Send("FileServer.aspx", form);
            Assert.Equal("fourth file", File.ReadAllText(Path.Combine(folder, fourth)));
        }

        [Fact]
        public async Task AjaxMethodPutsItemInSessionAndButton4SignsIn()
        {
            Browser browser = new Browser();
            string page = browser.Get("AJAXSessionCheck.aspx");
            // The AJAX URL is taken from the script the page registers. It is posted with the
            // browser's cookies, so the method runs in that visitor's session.
            string url = Regex.Match(page, "x.open\\('POST', '([^']*InsertItemInSession)'").Groups[1].Value;
            HttpClient ajax = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies });
            (await ajax.PostAsync(new Uri(new Uri("http://localhost:1566/"), url), null)).EnsureSuccessStatusCode();
            Assert.Contains("<span id=\"Label1\">Hello World</span>", browser.Post("AJAXSessionCheck.aspx", "Button2", "x"));

            Browser other = new Browser();
            other.Get("AJAXSessionCheck.aspx");
            // A new visitor's session holds no item, so Label1 is empty.
            Assert.Contains("<span id=\"Label1\"></span>", other.Post("AJAXSessionCheck.aspx", "Button2", "x"));
            other.Post("AJAXSessionCheck.aspx", "Button4", "x");
            // Sign-in is judged by a non-empty cookie whose name ends in AUTH.
            Assert.Contains(other.Cookies.GetAllCookies(), c => c.Name.EndsWith("AUTH") && c.Value.Length > 0);
        }

        [Fact]
        public void ConnectionCheckAnswersNotConnected()
        {
            Browser browser = new Browser();
            // Loading the default document supplies the hidden fields that the callback to
            // Default.aspx sends back.
            browser.Get("");
            Assert.EndsWith("|Not Connected", browser.Callback("Default.aspx", "__Page", ""));
        }
    }
}
