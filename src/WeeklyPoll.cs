/*
 * Implements IPoll by loading the latest poll from the database on every call and rendering it
 * either as the voting form or as the results table.
 */
namespace WeeklyPollDemoWebApps
{
    public class WeeklyPoll : IPoll
    {
        #region IPoll Members

        public string Create()
        {
            PollQuestion question = PollQuestion.GetPoll();
            return PollTableHelper.GenerateTableForPoll(question);
        }

        public string GetStats()
        {
            PollQuestion question = PollQuestion.GetPoll();
            return PollTableHelper.GetPollStats(question);
        }

        #endregion
    }
}
