/*
 * Contract for statistics logging. An event can be logged with its category alone, since action
 * and label default to empty strings and value defaults to 0.
 */
namespace Com.Services.Statistics
{
    /// <summary>
    /// A statistics service: events, purchases, screens and timings.
    /// </summary>
    public interface IStatisticController
    {
        void LogEvent(string eventCatagory, string eventAction = "", string eventLabel = "", long eventValue = 0);
        void LogTransaction(string transactionId, int price, string currencyCode);
        void LogScreen(string screen);
        void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel);
        void CheckFirstStart();
    }
}
