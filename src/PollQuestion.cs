/*
 * Data holder for one poll question, its text and its choices. Static pass-throughs to DataAccess
 * load the latest poll and record a vote.
 */
using System.Collections.Generic;

namespace WeeklyPollDemoWebApps
{
    public class PollQuestion
    {
        private int _id;
        private string _text;
        /// <summary>
        /// Initialized so that a question read with no rows still has an empty, non-null choice
        /// list.
        /// </summary>
        private List<PollChoice> _choices = new List<PollChoice>();

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public List<PollChoice> Choices
        {
            get { return _choices; }
            set { _choices = value; }
        }

        public static PollQuestion GetPoll()
        {

            return DataAccess.GetPoll();

        }

        public static bool Update(int pollQuestionId,int pollChoiceId)
        {
            return DataAccess.UpdatePoll(pollQuestionId,pollChoiceId);
        }


    }
}
