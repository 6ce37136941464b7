/*
 * Drives the BrileVo web-service proxy end to end: bookings are sent through webservice, then read
 * back through the plain, "new" and time-filtered report calls. The async variants are checked by
 * subscribing to the Completed event, starting the call and blocking on a ManualResetEvent until
 * the handler sets it. Each booking test uses a fresh GUID organization, so a report sees only
 * that test's bookings.
 */
using System;
using System.Linq;
using System.Threading;
using BrileVo.Common;
using BrileVo.Common.BrileVo.Proxy;
using Xunit;

public class ProxyTests
{
    /// <summary>
    /// Every field except organization, number, time and type is fixed, and the id is "id-" plus
    /// the number, so booking the same number again hits the same booking and is expected to answer
    /// "updated" instead of "recorded".
    /// </summary>
    static string Book(BrileVo.Common.BrileVo.Proxy.BrileVo proxy, string organization, string number, DateTime time, string type)
    {
        return proxy.webservice(organization, "id-" + number, number, "Dana", "Avi", "Cohen", "0501234567", time, 2, 150.5, type);
    }

    /// <summary>
    /// Keeps report order, giving strings such as "1:cancelled,2:new".
    /// </summary>
    static string Statuses(System.Collections.Generic.IEnumerable<BookingStatus> report)
    {
        return string.Join(",", report.Select(b => b.book_number + ":" + b.status));
    }

    [Fact]
    public void IsAlive()
    {
        var proxy = new BrileVo.Common.BrileVo.Proxy.BrileVo();
        Assert.True(proxy.IsAlive().Success);

        var done = new ManualResetEvent(false);
        RetO result = null;
        // The handler is attached before the async call starts so completion cannot be missed, and
        // WaitOne's 10-second timeout makes a lost callback fail instead of hang.
        proxy.IsAliveCompleted += (s, e) => { result = e.Result; done.Set(); };
        proxy.IsAliveAsync();
        Assert.True(done.WaitOne(10000));
        Assert.True(result.Success);
    }

    [Fact]
    public void BookingsAreSentAndReported()
    {
        var proxy = new BrileVo.Common.BrileVo.Proxy.BrileVo();
        string organization = "org-" + Guid.NewGuid();
        Assert.Equal("booking 1 recorded", Book(proxy, organization, "1", DateTime.Now, "new"));
        Book(proxy, organization, "2", DateTime.Now, "new");
        Assert.Equal("booking 1 updated", Book(proxy, organization, "1", DateTime.Now, "cancelled"));

        // Booking 1 appears once with its latest status, not once per call.
        Assert.Equal("1:cancelled,2:new", Statuses(proxy.booking_report(organization)));
        Assert.Equal("1:cancelled,2:new", string.Join(",", proxy.booking_report_new(organization).Select(b => b.book_number + ":" + b.status)));
        Assert.Empty(proxy.booking_report("org-" + Guid.NewGuid()));

        var done = new ManualResetEvent(false);
        BookingStatusNew[] result = null;
        proxy.booking_report_newCompleted += (s, e) => { result = e.Result; done.Set(); };
        proxy.booking_report_newAsync(organization);
        Assert.True(done.WaitOne(10000));
        Assert.Equal(new[] { "1", "2" }, result.Select(b => b.book_number));
    }

    [Fact]
    public void OldReportFiltersByBookTime()
    {
        var proxy = new BrileVo.Common.BrileVo.Proxy.BrileVo();
        string organization = "org-" + Guid.NewGuid();
        Book(proxy, organization, "early", new DateTime(2026, 11, 30, 23, 0, 0), "done");
        Book(proxy, organization, "late", new DateTime(2026, 12, 1, 9, 0, 0), "new");

        // The "early" booking at 23:00 on 30 November falls before the 1 December cutoff and is
        // dropped, while a 1 November cutoff keeps both.
        Assert.Equal("late:new", Statuses(proxy.booking_report_old(organization, "2026-12-01T00:00:00")));
        Assert.Equal("early:done,late:new", Statuses(proxy.booking_report_old(organization, "2026-11-01T00:00:00")));
    }
}
