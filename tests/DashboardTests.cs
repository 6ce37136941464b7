/*
 * Integration tests for the dashboard calls, run on the live database through the shared engine.
 * Each test builds its own customer, calls or contacts with the Db helpers, calls the engine and
 * checks the returned tables by name. It also checks exact values, usually compared as strings.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using BrileVo.Common;
using BrileVo.Common.Static;
using Xunit;

public class DashboardTests
{
    static BrileVoEngine engine = Db.Engine;

    [Fact]
    public void LoginWithVerificationCodeAndCompanyDetails()
    {
        int company = Db.Company();
        int customer = Db.Customer("Login", company);
        // Db.Customer gives each customer a random subscriber number, which serves as the login
        // name.
        string number = (string)Db.Exec("SELECT SubscriberNum FROM customers WHERE ID = @p0", customer);

        // Logging in needs the subscriber number, the password 'pw' and the right company. A wrong
        // password yields no row.
        Assert.Equal(customer, Convert.ToInt32(Db.Single(engine.WebLoginDeshBoars(number, "pw", company))["ID"]));
        Assert.Empty(engine.WebLoginDeshBoars(number, "wrong", company).Rows);
        // The update returns the row with the new code. Confirming matches only that code.
        Assert.Equal("4711", Db.Single(engine.UpdateDashboardUserVerificationCode(customer, "4711"))["VerificationCode"]);
        Assert.Equal(customer, Convert.ToInt32(Db.Single(engine.ConfirmUserVerificationCode(customer, "4711", company))["ID"]));
        Assert.Empty(engine.ConfirmUserVerificationCode(customer, "1234", company).Rows);
        Assert.Equal("Company", Db.Single(engine.GetDashboardCompanyDetails(company))["Name"]);
    }

    [Fact]
    public void Add2LogWritesALogRow()
    {
        string text = "log " + Guid.NewGuid();
        engine.Add2Log(text);
        // COUNT(*) comes back as a long, hence 1L.
        Assert.Equal(1L, Db.Exec("SELECT COUNT(*) FROM logs WHERE MessDesc = @p0", text));
    }

    [Fact]
    public void CallsAndCountersOfACustomer()
    {
        int customer = Db.Customer("Calls");
        // The range runs from 1 May to 20 November at 18:00. The calls on 1 June and 2, 15 and 20
        // November fall inside it. The calls on 21 November and 30 April fall outside.
        var end = new DateTime(2026, 11, 20, 18, 0, 0);
        int old = Db.Call(customer, new DateTime(2026, 6, 1, 9, 0, 0));
        int month = Db.Call(customer, new DateTime(2026, 11, 2, 9, 0, 0));
        int week = Db.Call(customer, new DateTime(2026, 11, 15, 9, 0, 0));
        int day = Db.Call(customer, new DateTime(2026, 11, 20, 9, 0, 0));
        Db.Call(customer, new DateTime(2026, 11, 21, 9, 0, 0));
        Db.Call(customer, new DateTime(2026, 4, 30, 9, 0, 0));

        DataSet ds = engine.GetCallsDescriptionByCustomerIDForDashBoard(customer, new DateTime(2026, 5, 1), end);
        Assert.Equal(new[] { old, month, week, day }, Db.Column(ds.Tables["CallsDescriptionData"], "ID"));
        // Counted back from the end: all calls 4, the day of the 20th 1, the week covering the
        // 15th and 20th 2, and the month covering the 2nd, 15th and 20th 3.
        Assert.Equal(new[] { 4, 1, 2, 3 }, new[] { "CountersAllData", "CountersDayData", "CountersWeekData", "CountersMonthData" }
            .Select(t => Db.Column(ds.Tables[t], "CountCalls")[0]));
        Assert.Equal(new[] { 2, 15, 20 }, Db.Column(ds.Tables["CountersMonthByDayData"], "CallDay"));
        // Per-month counts: June has 1 call and November has 3. The table names keep their
        // spelling from the engine.
        Assert.Equal(new[] { 6, 11 }, Db.Column(ds.Tables["Counters6MontshData"], "CallMonth"));
        Assert.Equal(new[] { 1, 3 }, Db.Column(ds.Tables["Counters6MontshData"], "CountCalls"));

        // With the month call's ID as the last argument, only the week and day calls are returned.
        Assert.Equal(new[] { week, day }, Db.Column(engine.GetCallsDashBoardSmall(customer, new DateTime(2026, 5, 1), end, month), "ID"));
        // From 10 November, only the calls on the 15th and 20th are counted.
        DataSet counters = engine.GetCountersDashBoard(customer, new DateTime(2026, 11, 10), end);
        Assert.Equal(2, Db.Column(counters.Tables["CountersAllData"], "CountCalls")[0]);
        Assert.Equal("Calls", Db.Single(counters.Tables["CustomerTitle"])["Title"]);
        Assert.Equal(new[] { 1, 3 }, Db.Column(engine.GetCountCallsLastMonth(customer, end, end), "CountCalls"));

        // Customer 0 gives null rather than an empty result for all four calls.
        Assert.Null(engine.GetCallsDescriptionByCustomerIDForDashBoard(0, end, end));
        Assert.Null(engine.GetCallsDashBoardSmall(0, end, end, 0));
        Assert.Null(engine.GetCountersDashBoard(0, end, end));
        Assert.Null(engine.GetCountCallsLastMonth(0, end, end));
    }

    [Fact]
    public void ContactsAvailability()
    {
        int reason = Db.Id("INSERT INTO not_availability_reasons (Name) VALUES ('Meeting')");
        int interval = Db.Id("INSERT INTO not_availability_time_intervals (Name) VALUES ('1 hour')");
        int customer = Db.Customer("Contacts");
        int away = Db.Id("INSERT INTO contacts (CustomerID, Name) VALUES (@p0, 'Dana')", customer);
        int here = Db.Id("INSERT INTO contacts (CustomerID, Name) VALUES (@p0, 'Avi')", customer);

        DataSet reasons = engine.GetNotAvailabityReasonsIimes();
        Assert.Contains(reason, Db.Column(reasons.Tables["NotAvailabityReasons"], "ID"));
        Assert.Contains(interval, Db.Column(reasons.Tables["NotAvailabityTimeIntervals"], "ID"));

        // Marks the contact unavailable with a reason and an interval, and returns the customer's
        // contacts. Values come back as strings, such as "False".
        DataTable contacts = engine.SetContactAvailabilityFromDashBoard(customer, away, reason, interval, false);
        DataRow row = contacts.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["ID"]) == away);
        Assert.Equal(new object[] { "False", reason.ToString(), interval.ToString() }, new[] { row["IsAvailable"], row["ReasonID"], row["TimeIntervalID"] });
        Assert.Equal(new[] { away, here }, Db.Column(engine.GetAllContactsForDashBoard(customer, false), "ID"));
        // With true, only contacts that are still available are listed.
        Assert.Equal(new[] { here }, Db.Column(engine.GetAllContactsForDashBoard(customer, true), "ID"));
    }

    [Fact]
    public void DownLoadFileListenLinksTheEncryptedPathAndLogsEachStep()
    {
        int customer = Db.Customer("Listen");
        string path = "rec/" + Guid.NewGuid() + ".wav";
        string link = engine.DownLoadFileListen(customer, path);

        // The link is the ListenFilesURL setting followed by the encrypted path, and decrypting
        // that part gives the path back.
        string url = ConfigurationManager.AppSettings["ListenFilesURL"];
        Assert.StartsWith(url, link);
        string enc = link.Substring(url.Length);
        Assert.Equal(path, RijndaelClass.DecryptIt(enc));
        string log = "SELECT COUNT(*) FROM logs WHERE MessDesc = @p0";
        // Exactly one log row holds the numbered steps: the input, the encrypted value and the
        // returned link.
        Assert.Equal(1L, Db.Exec(log, "1:" + customer + "," + path + ";3:enc=" + enc + ";4:returnValue=" + link + ";"));

        Assert.Equal("", engine.DownLoadFileListen(customer, ""));
        // An empty path returns an empty link, and its log entry skips step 3.
        Assert.Equal(1L, Db.Exec(log, "1:" + customer + ",;4:returnValue=;"));
    }

    [Fact]
    public void CallDetailsDoneAndHandling()
    {
        int customer = Db.Customer("Handled");
        int call = Db.Call(customer, DateTime.Now);

        engine.SetCallsIsdone(call, true);
        // Records the handling id, its text and the contact on the call, read back below with the
        // done flag.
        engine.SetCallsHandling(call, 3, "Called back", 9);
        DataRow row = Db.Single(engine.GetCallsDescForDashBoardSendEmail(call));

        Assert.Equal(new object[] { "Handled", "True", "3", "Called back", "9" },
            new[] { row["CustomerTitle"], row["IsDone"], row["HandlingID"], row["HandlingDesc"], row["ContactID"] });
    }

    [Fact]
    public void KnowledgeBaseTopicsArticlesAndCounts()
    {
        int customer = Db.Customer("Bina");
        int prices = engine.SetBinaTopic(0, customer, "Prices", true, 1);
        int hours = engine.SetBinaTopic(0, customer, "Hours", true, 1);
        // An id of 0 creates a topic. Passing the hours topic's id renames it and returns the same
        // id.
        Assert.Equal(hours, engine.SetBinaTopic(hours, customer, "Opening hours", true, 1));

        // Topic ids go in comma-separated. The result set holds the new article id and one link
        // row per topic.
        DataSet saved = engine.SetBinaArticle(0, customer, "Summer", "Open till 8", "summer", true, 1, prices + "," + hours);
        int article = Convert.ToInt32(Db.Single(saved.Tables["ArticleID"])[0]);
        Assert.Equal(new[] { prices, hours }, Db.Column(saved.Tables["BinaTopicsArticles"], "TopicID"));
        // Re-saving with only the hours topic replaces the article's links and text.
        engine.SetBinaArticle(article, customer, "Summer", "Open till 9", "summer", true, 1, hours.ToString());

        DataSet all = engine.GetBinaTopicsArticles(customer);
        Assert.Equal(new[] { "Prices", "Opening hours" }, all.Tables["BinaTopics"].Rows.Cast<DataRow>().Select(r => r["TopicName"]));
        Assert.Equal("Open till 9", Db.Single(all.Tables["BinaArticles"])["ArticleText"]);
        Assert.Equal(new[] { hours }, Db.Column(all.Tables["BinaTopicsArticles"], "TopicID"));
        Assert.Equal("Bina", Db.Single(all.Tables["CustomerTitle"])["Title"]);

        engine.SetBinaCounts(article, "View");
        engine.SetBinaCounts(article, "View");
        engine.SetBinaCounts(article, "Like");
        // Each call adds one to the count for its action, so two views and one like give View:2
        // and Like:1.
        Assert.Equal("Like:1,View:2", Db.Exec("SELECT GROUP_CONCAT(TypeAction, ':', Counts ORDER BY TypeAction) FROM bina_counts WHERE ArticleID = @p0", article));
    }

    [Fact]
    public void CustomerDescriptions()
    {
        int customer = Db.Customer("Described");
        DataRow row = engine.GetCustomerDescription().Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["ID"]) == customer);
        // Db.Customer writes the title into Description as well.
        Assert.Equal(new object[] { "Described", "Described" }, new[] { row["Title"], row["Description"] });
    }
}
