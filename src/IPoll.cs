/*
 * Contract for a poll that returns its voting form or its results as HTML.
 */
namespace WeeklyPollDemoWebApps
{
    public interface IPoll
    {
        string Create();
        string GetStats();
    }
}
