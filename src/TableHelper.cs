/*
 * Renders an exception as an HTML error table for Application_Error: a header row, then one row
 * with the exception message and any inner exception message. The markers <res> and </res> in
 * messages become a span with the resolution CSS class.
 */
using System;
using System.Web.UI.WebControls;
using System.IO;
using System.Web.UI;

namespace WeeklyPollDemoWebApps
{
    public class TableHelper
    {
        #region Helper Methods

        static string ReplaceTags(string message)
        {
            // For example, "Expired. <res>Log on</res>" becomes "Expired. <span
            // class="resolution">Log on</span>".
            return message.Replace("<res>", "<span class=\"resolution\">").Replace("</res>", "</span>");
        }
        
        #endregion

        public static string GenerateErrorTable(Exception ex)
        {
            Table table = new Table();
            table.CssClass = "pollTable";

            TableHeaderRow headerRow = new TableHeaderRow();
            headerRow.CssClass = "pollTitle";

            TableHeaderCell headerCell = new TableHeaderCell();
            headerCell.Text = "ERROR DETAILS";

            headerRow.Cells.Add(headerCell);

            Literal literal = new Literal();

            // The messages go through a Literal without encoding so that the inserted spans render
            // as markup. With no inner exception, only a trailing space is added.
            literal.Text =  ReplaceTags(ex.Message) + " " + (ex.InnerException != null ? ReplaceTags(ex.InnerException.Message) : string.Empty);

            TableRow messageRow = new TableRow();
            TableCell messageCell = new TableCell();
            messageCell.Controls.Add(literal);

            messageRow.Cells.Add(messageCell);

            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            cell.Text = ErrorResource.SessionNullError;
            row.Cells.Add(cell);

            table.Rows.Add(headerRow);
            table.Rows.Add(messageRow);
            table.Rows.Add(new TableRow());

            StringWriter sw = new StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

            table.RenderControl(htmlWriter);

            return sw.ToString();
        }
    }
}
