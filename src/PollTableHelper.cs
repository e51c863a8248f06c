/*
 * Builds the poll's HTML as a Table control and renders it to a string. One version is the voting
 * form, with a radio button per choice and a Vote button; the other is the results, with each
 * choice's total. Both start with the same title row and question row, each spanning two columns
 * to fit the two-column choice rows below.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace WeeklyPollDemoWebApps
{
    public class PollTableHelper
    {
        #region Helping Methods

        static void AppendHeaderRow(Table table)
        {
            TableHeaderRow headerRow = new TableHeaderRow();

            TableHeaderCell headerColumn = new TableHeaderCell();
            // ColumnSpan 2 stretches the title across both the radio column and the text column.
            headerColumn.ColumnSpan = 2;
            headerColumn.CssClass = "pollTitleCell";
            headerColumn.Text = "Weekly Poll";

            headerRow.Cells.Add(headerColumn);
            headerRow.CssClass = "pollTitle";

            table.Rows.Add(headerRow);
           
        }

        static void AppendQuestionRow(Table table, PollQuestion poll)
        {
            TableRow questionRow = new TableRow();
            TableCell cell1 = new TableCell();
            cell1.ColumnSpan = 2;
            questionRow.Cells.Add(cell1);
            cell1.Text = poll.Text;
            table.Rows.Add(questionRow);
        }

        static void AppendSubmitButton(Table table)
        {
            Literal submitBtn = new Literal();
            // The button only runs the client-side vote() function and does not post the form
            // back.
            submitBtn.Text = "<input type=\"button\" value=\"Vote\" onclick=\"vote()\" />";

            TableRow btnRow = new TableRow();
            TableCell btnCell = new TableCell();

            btnCell.ColumnSpan = 2;
            btnCell.Attributes.Add("align", "center");

            btnCell.Controls.Add(submitBtn);

            btnRow.Cells.Add(btnCell);

            table.Rows.Add(btnRow);
        }

        #endregion

        public static string GenerateTableForPoll(PollQuestion poll)
        {
            Table table = new Table();
            table.CssClass = "pollTable";

            // Rows are added in this order: header, question, one row per choice, then the button.
            AppendHeaderRow(table);

            AppendQuestionRow(table, poll);

            // Loop through the list of choices.
            foreach (PollChoice choice in poll.Choices)
            {
                TableRow row = new TableRow();
                TableCell firstcell = new TableCell();
                TableCell secondcell = new TableCell();

                firstcell.CssClass = "choiceStyle";
                secondcell.CssClass = "choiceStyle";

                // Insert the radio button. 
                Literal radioBtn = new Literal();
                // The id encodes "questionId:choiceId", for example "4:2", the same format
                // RaiseCallbackEvent splits on ":". The shared name makes the radios mutually
                // exclusive.
                radioBtn.Text = "<input type=\"radio\" name=\"pollChoiceRadio\" id=\""
                                                        + poll.Id + ":" + choice.Id + "\"/>";

                secondcell.Text = choice.Text;

                firstcell.Controls.Add(radioBtn);
                row.Cells.Add(firstcell);
                row.Cells.Add(secondcell);

                table.Rows.Add(row);

            }

            AppendSubmitButton(table);

            // Returning markup rather than a control is what lets a callback send the table back
            // as its string result.
            string convertedHTML = ControlToHTMLConvertor.ConvertControlToHTML(table);

            return convertedHTML;
        }

        public static string GetPollStats(PollQuestion poll)
        {
            Table table = new Table();
            table.CssClass = "pollTable";
            AppendHeaderRow(table);

            AppendQuestionRow(table, poll);

            // Loop through the list of choices.
            foreach (PollChoice choice in poll.Choices)
            {
                // Unlike the voting form, only the choice-name cell gets the choiceStyle class.
                TableRow row = new TableRow();
                TableCell firstcell = new TableCell();
                firstcell.CssClass = "choiceStyle";

                TableCell secondcell = new TableCell();
                // Shows the stored vote count as read when the poll was loaded.
                secondcell.Text = choice.Total.ToString();

                firstcell.Text = choice.Text;

                row.Cells.Add(firstcell);
                row.Cells.Add(secondcell);

                table.Rows.Add(row);
            }

            string convertedHTML = ControlToHTMLConvertor.ConvertControlToHTML(table);

            return convertedHTML;
        }
    }
}
