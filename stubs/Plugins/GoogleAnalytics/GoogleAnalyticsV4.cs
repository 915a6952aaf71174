// Stand-in for the Google Analytics v4 plug-in: keeps (in Hits) and prints every hit that the
// hit builders make.
using System.Collections.Generic;
using UnityEngine;

public class EventHitBuilder
{
    internal string Category, EventAction, Label;
    internal long Value;

    public EventHitBuilder SetEventCategory(string category) { Category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { EventAction = action; return this; }
    public EventHitBuilder SetEventLabel(string label) { Label = label; return this; }
    public EventHitBuilder SetEventValue(long value) { Value = value; return this; }
}

public class TransactionHitBuilder
{
    internal string Id, Affiliation, CurrencyCode;
    internal double Revenue, Tax, Shipping;

    public TransactionHitBuilder SetTransactionID(string id) { Id = id; return this; }
    public TransactionHitBuilder SetAffiliation(string affiliation) { Affiliation = affiliation; return this; }
    public TransactionHitBuilder SetRevenue(double revenue) { Revenue = revenue; return this; }
    public TransactionHitBuilder SetTax(double tax) { Tax = tax; return this; }
    public TransactionHitBuilder SetShipping(double shipping) { Shipping = shipping; return this; }
    public TransactionHitBuilder SetCurrencyCode(string code) { CurrencyCode = code; return this; }
}

public class TimingHitBuilder
{
    internal string Category, Name, Label;
    internal long Interval;

    public TimingHitBuilder SetTimingCategory(string category) { Category = category; return this; }
    public TimingHitBuilder SetTimingInterval(long interval) { Interval = interval; return this; }
    public TimingHitBuilder SetTimingName(string name) { Name = name; return this; }
    public TimingHitBuilder SetTimingLabel(string label) { Label = label; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>Every hit sent, in order.</summary>
    public static readonly List<string> Hits = new List<string>();

    private static GoogleAnalyticsV4 _instance;

    private void Awake() => _instance = this;

    public static GoogleAnalyticsV4 getInstance() => _instance;

    public void StartSession() => Hit("session start");

    public void LogScreen(string title) => Hit("screen " + title);

    public void LogEvent(EventHitBuilder b) => Hit($"event {b.Category} / {b.EventAction} / {b.Label} / {b.Value}");

    public void LogTransaction(TransactionHitBuilder b)
        => Hit($"transaction {b.Id} / {b.Affiliation} / {b.Revenue} {b.CurrencyCode} / tax {b.Tax} / shipping {b.Shipping}");

    public void LogTiming(TimingHitBuilder b) => Hit($"timing {b.Category} / {b.Interval} ms / {b.Name} / {b.Label}");

    /// <summary>
    /// Hits are only kept in memory and printed here; the real plug-in dispatches them to the
    /// Google Analytics service.
    /// </summary>
    private static void Hit(string hit)
    {
        Hits.Add(hit);
        System.Console.WriteLine("[analytics] " + hit);
    }
}
