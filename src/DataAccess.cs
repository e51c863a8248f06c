/*
 * Holds the poll's database access. UpdatePoll adds one vote to a choice's Total, and GetPoll
 * reads the latest poll through a stored procedure into a PollQuestion with its choices. Each call
 * reads the MyDatabase connection string and opens its own connection inside a using block.
 */
using System.Data.SqlClient;
using System.Data;

namespace WeeklyPollDemoWebApps
{
    public class DataAccess
    {
        public static bool UpdatePoll(int pollQuestionId, int pollChoiceId)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["MyDatabase"].ConnectionString;

            // Incrementing inside one UPDATE statement lets the database apply concurrent votes
            // without losing any. A pair that matches no row updates nothing and raises no error.
            string sqlStatement = @"UPDATE PollChoices SET Total = Total + 1 
                            WHERE PollQuestionID = @PollQuestionID AND PollChoiceID = @PollChoiceID";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand(sqlStatement, con);

                cmd.Parameters.AddWithValue("@PollQuestionID", pollQuestionId);
                cmd.Parameters.AddWithValue("@PollChoiceID", pollChoiceId);

                con.Open();
                cmd.ExecuteNonQuery();

                cmd.Dispose();

            }
            // Returns true whenever the statement ran without throwing, even when no row matched.
            return true;
        }

        public static PollQuestion GetPoll()
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["MyDatabase"].ConnectionString;

            PollQuestion question = new PollQuestion();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand("usp_GetLastestPoll", con);
                cmd.CommandType = CommandType.StoredProcedure;

                con.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                // Each row holds one choice along with the repeated question columns, so Id and
                // Text are overwritten on every row. With no rows the question keeps Id 0, null
                // Text and an empty choice list.
                while (dr.Read())
                {
                    question.Id = (int)dr["PollQuestionID"];
                    question.Text = (string)dr["PollText"];

                    question.Choices.Add(new PollChoice((int)dr["PollChoiceID"], (string)dr["ChoiceText"], (int)dr["Total"]));
                }

                dr.Close();

                cmd.Dispose();
            }
            return question;
        }
    }
}
