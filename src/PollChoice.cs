/*
 * Holds one poll answer: its id, its text and its vote total, all set in the constructor and
 * changeable later through properties that do no checks.
 */
namespace WeeklyPollDemoWebApps
{
    public class PollChoice
    {
        private int _id;
        private string _text;
        private int _total;

        public PollChoice(int id, string text, int total)
        {
            _id = id;
            _text = text;
            _total = total;
        }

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

        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
    }
}
