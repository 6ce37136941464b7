/*
 * Integration tests that run engine calls against a live database. Every test makes its own
 * company, customer or users with fresh names, so rows from other tests do not disturb its
 * exact-list assertions. Rows the engine cannot write come from Db helpers. Results are read back
 * through the engine's get-methods or checked with direct SQL.
 */
using System;
using System.Data;
using System.Linq;
using BrileVo.Common;
using Xunit;

public class ActivityTests
{
    static BrileVoEngine engine = Db.Engine;

    /// <summary>
    /// The GUID suffix keeps user names unique. The password "pw-" + name changes when a user is
    /// rewritten under a new name. Arguments fill SetUsers' positions for team leader, CRM, company
    /// and customer-manager flags. An id of 0 creates a user.
    /// </summary>
    static int NewUser(int companyID, string name, bool teamLeader = false, bool isCRM = false, bool customerManager = false, int id = 0)
    {
        return engine.SetUsers(id, name, "Levi", name + Guid.NewGuid(), "pw-" + name, true, 40.5f, 100, 10, 2, "", "Asia/Jerusalem",
            true, false, false, false, false, new DateTime(2025, 1, 1), 3, 0, teamLeader, 0, 1, isCRM, 0, companyID, customerManager);
    }

    /// <summary>
    /// Single throws when no row or several rows match, so this also asserts that the id is unique
    /// in the table.
    /// </summary>
    static DataRow Row(DataTable table, int id, string column = "ID")
    {
        return table.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[column]) == id);
    }

    [Fact]
    public void UsersWrittenListedAndLoggedIn()
    {
        int company = Db.Company();
        int agent = NewUser(company, "Agent");
        int manager = NewUser(company, "Manager", customerManager: true);
        // Rewriting with the agent's id returns that id and replaces the first name and password,
        // which is why only "pw-Renamed" logs in below.
        Assert.Equal(agent, NewUser(company, "Renamed", id: agent));
        engine.SetUserDevice(agent, "device-1");

        DataRow row = Row(engine.GetAllUsers(company), agent);
        Assert.Equal(new object[] { "Renamed", "device-1" }, new[] { row["FirstName"], row["DeviceId"] });
        // The company is new, so the list holds just these two users, in creation order.
        Assert.Equal(new[] { agent, manager }, Db.Column(engine.GetAllUsers(company)));
        // The overload without a company lists users across companies.
        Assert.Contains(agent, Db.Column(engine.GetAllUsers()));
        Assert.Equal(new[] { manager }, Db.Column(engine.GetCustomerManagerUsers(company)));

        string userName = (string)row["Username"];
        Assert.Equal(agent, Convert.ToInt32(Db.Single(engine.GetUserLogin(userName, "pw-Renamed"))["ID"]));
        Assert.Empty(engine.GetUserLogin(userName, "pw-Agent").Rows);
        engine.SetUserLogin(userName, "127.0.0.1", false, "wrong password");
        // The false login flag is stored as 0. CONCAT_WS joins the three columns with commas.
        Assert.Equal("127.0.0.1,0,wrong password", Db.Exec("SELECT CONCAT_WS(',', UserIP, IsLogin, ErrorMessage) FROM user_logins WHERE UserName = @p0", userName));
    }

    [Fact]
    public void BackOfficeChangesAndFilters()
    {
        int user = NewUser(Db.Company(), "Office");
        int screen = Db.Id("INSERT INTO backoffice_screens (Name) VALUES ('Customers')");
        engine.SetBackOfficeChanges(user, 12, screen, "changed the title");

        Assert.Equal("12,changed the title", Db.Exec("SELECT CONCAT_WS(',', CustomerID, DescChange) FROM backoffice_changes WHERE UserID = @p0 AND ScreenID = @p1", user, screen));
        DataSet filters = engine.GetBackOfficeChangesFilters();
        // The filters set names its tables Users and Screens.
        Assert.Contains(user, Db.Column(filters.Tables["Users"]));
        Assert.Contains(screen, Db.Column(filters.Tables["Screens"]));
    }

    [Fact]
    public void CallReportsByUserBetweenDates()
    {
        int customer = Db.Customer("Reports");
        int user = NewUser(Db.Company(), "Reporter");
        // The range is 1 to 10 October. The calls on the 5th and 9th fall inside it, the 20th
        // falls outside, and the call on the 6th belongs to a different user.
        int inRange = Db.Call(customer, new DateTime(2026, 10, 5), user);
        int later = Db.Call(customer, new DateTime(2026, 10, 9), user);
        Db.Call(customer, new DateTime(2026, 10, 20), user);
        Db.Call(customer, new DateTime(2026, 10, 6), user + 1);

        Assert.Equal(new[] { inRange, later }, Db.Column(engine.GetCallReportsUsers(user, 0, new DateTime(2026, 10, 1), new DateTime(2026, 10, 10), 0)));
        // With the customer set and inRange's ID as the last argument, only the later call
        // remains.
        Assert.Equal(new[] { later }, Db.Column(engine.GetCallReportsUsers(user, customer, new DateTime(2026, 10, 1), new DateTime(2026, 10, 10), inRange)));
    }

    [Fact]
    public void CrmLookupTablesByEnumName()
    {
        // The enum's string value is used as the lookup table name, here "TicketStatuses".
        string statuses = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_STATUSES);
        string name = "Waiting " + Guid.NewGuid();
        engine.SetCrmTables(statuses, 0, name, 0, true);
        int crmUser = NewUser(Db.Company(), "Crm", isCRM: true);

        DataSet tables = engine.GetCRMTables();
        // The seven tables arrive in the enum's declared order, each named by its StringValue.
        Assert.Equal(new[] { "TicketTypes", "TicketTitles", "TicketPriorities", "TicketStatuses", "TicketConservationTitles", "TicketChannelReceive", "UsersCRM" },
            tables.Tables.Cast<DataTable>().Select(t => t.TableName));
        Assert.Contains(name, tables.Tables[statuses].Rows.Cast<DataRow>().Select(r => r["Name"]));
        // A value is written only into the table that was named.
        Assert.DoesNotContain(name, tables.Tables["TicketTypes"].Rows.Cast<DataRow>().Select(r => r["Name"]));
        Assert.Contains(crmUser, Db.Column(tables.Tables["UsersCRM"]));
    }

    /// <summary>
    /// An id of 0 creates a ticket. The cancellation date is the eleventh argument, and the user
    /// fills both user positions.
    /// </summary>
    static int Ticket(int customer, int user, DateTime cancellation, int id = 0)
    {
        return engine.SetCRMTickets(id, customer, 1, 2, 3, 4, "desc", 5, DateTime.Now, "", cancellation, 6, "Dana", user, user);
    }

    [Fact]
    public void CrmTicketsWrittenAndListed()
    {
        int company = Db.Company();
        int customer = Db.Customer("Tickets", company);
        int open = Ticket(customer, 1, DateTime.Now.AddDays(10));
        int closed = Ticket(customer, 1, DateTime.Now.AddDays(-1));
        // Passing closed's id rewrites that ticket with user 2 and an earlier date, and returns
        // the same id.
        Assert.Equal(closed, Ticket(customer, 2, DateTime.Now.AddDays(-2), closed));
        string today = DateTime.Now.ToString("yyyy-MM-dd");

        Assert.Equal(new[] { open, closed }, Db.Column(engine.GetCRMTickets(customer, 0, today, today)));
        // Given open's ID as the second argument, only closed is left.
        Assert.Equal(new[] { closed }, Db.Column(engine.GetCRMTickets(customer, open, today, today)));
        // Both tickets were made today, so a range ending yesterday finds none.
        Assert.Empty(engine.GetCRMTickets(customer, 0, "2020-01-01", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")).Rows);
        Assert.Equal(new[] { open, closed }, Db.Column(engine.GetNewCRMTickets(today, today, company)));
        // Only open still has a cancellation date in the future.
        Assert.Equal(new[] { open }, Db.Column(engine.GetOpenedCancellationTicket(customer)));
    }

    [Fact]
    public void CrmBonusParametersAndBonuses()
    {
        int company = Db.Company();
        // The second save for January replaces the first, so the stored target becomes 4. May gets
        // its own row.
        engine.SaveCRMBonusParameters(company, 1, 2026, "10", "50", 300, 200, 7);
        engine.SaveCRMBonusParameters(company, 1, 2026, "4", "50", 300, 200, 7);
        engine.SaveCRMBonusParameters(company, 5, 2026, "99", "50", 300, 200, 7);
        // Asking for March 2026 yields January's row rather than May's. The target comes back as
        // the string "4.00".
        DataRow parameters = Db.Single(engine.GetCRMInitializeParameters(company, 3, 2026));
        Assert.Equal(new object[] { "1", "4.00" }, new[] { parameters["Month"], parameters["FixedGroupTarget"] });
        // December 2025 comes before every saved month and returns no row.
        Assert.Empty(engine.GetCRMInitializeParameters(company, 12, 2025).Rows);

        int customer = Db.Customer("Bonus", company);
        int seller = NewUser(company, "Seller", isCRM: true);
        int quiet = NewUser(company, "Quiet", isCRM: true);
        for (int i = 0; i < 3; i++)
            Ticket(customer, seller, DateTime.Now);
        Ticket(customer, quiet, DateTime.Now);

        // Worked example with target "4": four tickets in all meet the target, so both users get
        // the 200 group bonus. Seller gets 300 personal plus 3 × 7 = 21 sales, giving 521. Quiet
        // gets 0 personal plus 7, giving 207.
        DataTable bonus = engine.GetNewCRMBonus(company, DateTime.Now.Month, DateTime.Now.Year, "4", "50", 300, 200, 7);
        Assert.Equal(new[] { "3", "300", "200", "21", "521" }, new[] { "Tickets", "PersonalBonus", "GroupBonus", "SalesBonus", "TotalBonus" }.Select(c => (string)Row(bonus, seller, "UserID")[c]));
        Assert.Equal(new[] { "1", "0", "200", "7", "207" }, new[] { "Tickets", "PersonalBonus", "GroupBonus", "SalesBonus", "TotalBonus" }.Select(c => (string)Row(bonus, quiet, "UserID")[c]));
        // A target of 5 is above the four tickets, so the group bonus drops to 0.
        Assert.Equal("0", Row(engine.GetNewCRMBonus(company, DateTime.Now.Month, DateTime.Now.Year, "5", "50", 300, 200, 7), seller, "UserID")["GroupBonus"]);
    }

    [Fact]
    public void TeamLeaderEvaluations()
    {
        int company = Db.Company();
        int leader = NewUser(company, "Leader", teamLeader: true);
        int agent = NewUser(company, "Agent");
        DataSet users = engine.GetTeamLeaderUsers();
        Assert.Contains(agent, Db.Column(users.Tables["Agents"]));
        Assert.Contains(leader, Db.Column(users.Tables["TeamLeaders"]));
        // A team leader appears only in TeamLeaders, not in Agents.
        Assert.DoesNotContain(leader, Db.Column(users.Tables["Agents"]));

        // Fixes leader, agent and year so that only the month and the first listen score vary. The
        // remaining scores and texts stay constant.
        Func<int, float, int> evaluate = (month, listen1) => engine.SetTeamLeaderStatistic(leader, agent, 2026, month,
            listen1, "ok", 2, "", 3, "", 4, "", 5, "", 6, "", 80, 90, 70, 60, 50, 40, 30, "good", leader);
        int march = evaluate(3, 1);
        // The same leader, agent, year and month rewrite the existing evaluation and return its
        // id, leaving Listen1 at 9.
        Assert.Equal(march, evaluate(3, 9));
        int may = evaluate(5, 1);

        // A range from 20 March to 30 April still includes the March evaluation but not May's. A
        // leader filter is used with agent 0.
        DataTable fromMarch = engine.GetTeamLeaderStatistic(new DateTime(2026, 3, 20), new DateTime(2026, 4, 30), 0, leader);
        Assert.Equal(new[] { march }, Db.Column(fromMarch));
        Assert.Equal("9", Db.Single(fromMarch)["Listen1"]);
        // Filtering by agent with leader 0 over the whole year returns both evaluations.
        Assert.Equal(new[] { march, may }, Db.Column(engine.GetTeamLeaderStatistic(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), agent, 0)));
    }

    [Fact]
    public void SubscriberNumbersNewAndHandled()
    {
        int customer = Db.Customer("Subscriber");
        Func<int, string, int> write = (id, number) => engine.SetManageSubscribernum(id, number, customer, "tmp", 1, true, "", false, false, 0, false, false, false, 2, false);
        int first = write(0, "031111111");
        int second = write(0, "032222222");
        // Rewriting the second number keeps its id and stores the new number.
        Assert.Equal(second, write(second, "033333333"));

        DataRow row = Row(engine.GetManageSubscribernum(), second);
        // CustomerTitle carries the owning customer's title alongside the number.
        Assert.Equal(new object[] { "033333333", "Subscriber" }, new[] { row["SubscriberNum"], row["CustomerTitle"] });
        Assert.Contains(first, Db.Column(engine.GetManageSubscribernumNew()));

        // Takes a comma-separated list of ids and a handling user. The handled numbers leave the
        // new list.
        engine.SetManageSubscribernumNew(first + "," + second, 4);
        Assert.DoesNotContain(first, Db.Column(engine.GetManageSubscribernumNew()));
        Assert.DoesNotContain(second, Db.Column(engine.GetManageSubscribernumNew()));
        Assert.Equal("4", Row(engine.GetManageSubscribernum(), first)["HandledUserID"]);
    }

    [Fact]
    public void CustomerPortalKeyIsMadeOnce()
    {
        int customer = Db.Customer("Portal");
        string key = engine.SetCustomerPortal(customer, 3);
        // The key is 36 characters long. A second call returns the same key but still stores the
        // new form id, 4.
        Assert.Equal(36, key.Length);
        Assert.Equal(key, engine.SetCustomerPortal(customer, 4));
        Assert.Equal(4, Db.Id("SELECT PortalFormID FROM customers WHERE ID = @p0", customer));
    }
}
