/*
 * Shows a host wiring up the engine and the booking proxy and printing the results. It builds the
 * engine from an appSettings value, creates a user and checks its login, then writes a ticket and
 * a subscriber number and reads each back through the matching query. It then calls the booking
 * service and lists its report. Each step prints one line.
 */
using System;
using System.Configuration;
using System.Data;
using BrileVo.Common;
using BrileVo.Common.BrileVo.Proxy;

/// <summary>
/// A host's part: the engine from App.config, a few of its jobs on data written through it, and
/// the booking service through the proxy.
/// </summary>
class Program
{
    static void Main()
    {
        var engine = new BrileVoEngine(ConfigurationManager.AppSettings["EventLogSource"], false, false);
        Console.WriteLine("Engine IsAlive: " + engine.IsAlive());

        // The tick count gives each run its own user name.
        string userName = "dana" + DateTime.Now.Ticks;
        // An ID of 0 asks for a new row. The tests show that passing an existing ID rewrites that
        // user and returns the same ID.
        int userID = engine.SetUsers(0, "Dana", "Levi", userName, "secret", true, 40, 100, 10, 2, "", "Asia/Jerusalem",
            true, false, false, false, false, DateTime.Today, 3, 0, false, 0, 1, true, 0, 1, false);
        DataTable login = engine.GetUserLogin(userName, "secret");
        // A correct password yields exactly one row and a wrong one yields none, so the second
        // check prints False.
        Console.WriteLine("User " + userID + " logs in: " + (login.Rows.Count == 1) + ", with a wrong password: " + (engine.GetUserLogin(userName, "wrong").Rows.Count == 1));

        int ticketID = engine.SetCRMTickets(0, 1, 1, 1, 1, 1, "Asked for a callback", 1, DateTime.Now, "", DateTime.Now.AddDays(7), 1, "Dana", userID, userID);
        // The cancellation date is seven days ahead, which is what lets the ticket appear among
        // customer 1's opened cancellations, as the tests show with their future and past dates.
        Console.WriteLine("Ticket " + ticketID + " is an opened cancellation: " + (engine.GetOpenedCancellationTicket(1).Select("ID = " + ticketID).Length == 1));
        int numberID = engine.SetManageSubscribernum(0, "035551234", 1, "Example Ltd", 0, true, "", false, false, 0, false, false, false, userID, false);
        Console.WriteLine("Number " + numberID + " is active for customer 1: " + engine.GetSubnumberIsactiveByCustomer("035551234", 1));
        Console.WriteLine("Listen link: " + engine.DownLoadFileListen(1, "recordings/call-1.wav"));

        var proxy = new BrileVo.Common.BrileVo.Proxy.BrileVo();
        Console.WriteLine("Booking service at " + proxy.Url + " IsAlive: " + proxy.IsAlive());
        Console.WriteLine("Booking 17: " + proxy.webservice("org-1", "A1", "17", "Dana", "Avi", "Cohen", "0501234567", DateTime.Now, 2, 150, "new"));
        // Each item of the report is a BookingStatus carrying a booking number and a status.
        foreach (BookingStatus booking in proxy.booking_report("org-1"))
            Console.WriteLine("Reported: booking " + booking.book_number + " " + booking.status);
    }
}
