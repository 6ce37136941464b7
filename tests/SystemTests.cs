/*
 * Runs BrileVoEngine straight against the shared database behind Db, whose helpers insert
 * customers, companies and rows and read single values back. Nothing is cleared between tests, so
 * each test creates its own rows and then either filters results to its own IDs or passes an ID
 * just below them as a lower bound. The event-log test points Mono's event log at a temporary
 * directory and uses a unique source, so entries from other runs do not count.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BrileVo.Common;
using Xunit;

public class SystemTests
{
    static BrileVoEngine engine = Db.Engine;

    /// <summary>
    /// Keeps the list's order and drops every ID not passed in, so an assertion on the result
    /// checks both which customers came back and their order.
    /// </summary>
    static int[] Ids(System.Collections.Generic.IEnumerable<BrileVo.Common.InfoO.CustomerDebit> list, params int[] of)
    {
        return list.Select(c => c.ID).Where(of.Contains).ToArray();
    }

    [Fact]
    public void IsAliveWritesAnEventLogEntryOnlyWhenVerbose()
    {
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "brilevo-eventlog"));
        string source = "BrileVoTests" + Guid.NewGuid().ToString("N");
        // The source only exists once something has been written under it, so before that an empty
        // array stands in for the entries.
        Func<EventLogEntry[]> entries = () => EventLog.SourceExists(source)
            ? new EventLog(EventLog.LogNameFromSourceName(source, ".")).Entries.Cast<EventLogEntry>().Where(e => e.Source == source).ToArray()
            : new EventLogEntry[0];

        // With both flags false IsAlive writes nothing; with both true it writes exactly one
        // Information entry with instance id 201.
        Assert.True(new BrileVoEngine(source, false, false).IsAlive().Success);
        Assert.Empty(entries());

        Assert.True(new BrileVoEngine(source, true, true).IsAlive().Success);
        var entry = Assert.Single(entries());
        Assert.Equal(201, entry.InstanceId);
        Assert.Equal(EventLogEntryType.Information, entry.EntryType);
    }

    [Fact]
    public void CustomersForDebitsAreTheActiveAndThoseEndingInTheMonth()
    {
        int active = Db.Customer("Active");
        int ending = Db.Customer("Ending", null, false);
        int ended = Db.Customer("Ended", null, false);
        // For March 2026, the customer whose service ends on 15 March is still due a debit, while
        // the one that ended on 27 February is not.
        Db.Exec("UPDATE customers SET EndService = '2026-03-15' WHERE ID = @p0", ending);
        Db.Exec("UPDATE customers SET EndService = '2026-02-27' WHERE ID = @p0", ended);

        // The third argument works as a lower ID bound: active - 1 keeps active, and passing
        // ending leaves out active, whose ID is smaller.
        var list = engine.GetAllCustomersForDebitsFull(3, 2026, active - 1);

        Assert.Equal(new[] { active, ending }, Ids(list, active, ending, ended));
        Assert.Equal("Active", list.First(c => c.ID == active).Title);
        Assert.True(list.First(c => c.ID == active).IsActive);
        Assert.StartsWith("Ending(", list.First(c => c.ID == ending).Title);
        Assert.DoesNotContain(engine.GetAllCustomersForDebitsFull(3, 2026, ending), c => c.ID == active);
    }

    [Fact]
    public void ActiveCustomersFilterByCompanyOnlyWhenGiven()
    {
        int company = Db.Company();
        int mine = Db.Customer("Mine", company);
        int inactive = Db.Customer("Inactive", company, false);
        int other = Db.Customer("Other", Db.Company());

        // The inactive customer is left out both ways; a null company drops the company filter and
        // keeps the other company's customer.
        Assert.Equal(new[] { mine }, Ids(engine.GetAllCustomersActive(0, company), mine, inactive, other));
        Assert.Equal(new[] { mine, other }, Ids(engine.GetAllCustomersActive(0, null), mine, inactive, other));
    }

    [Fact]
    public void SearchCustomerBySubscriberNumberOrTitle()
    {
        int company = Db.Company();
        int active = Db.Customer("Searched Title", company);
        int inactive = Db.Customer("Searched Title", company, false);
        string number = (string)Db.Exec("SELECT SubscriberNum FROM customers WHERE ID = @p0", active);

        // Search type 1 matches six characters from inside the subscriber number, and the empty
        // result for "Title" shows it does not match titles.
        var byNumber = engine.SearchCustomer(0, 1, number.Substring(2, 6), true, company);
        Assert.Equal(active, Assert.Single(byNumber).ID);
        Assert.Empty(engine.SearchCustomer(0, 1, "Title", true, company));
        // Both customers share the title, so getting only the inactive one shows the boolean
        // chooses active or inactive customers.
        var byTitle = engine.SearchCustomer(0, 2, "ched Tit", false, company);
        Assert.Equal(inactive, Assert.Single(byTitle).ID);
        Assert.False(byTitle[0].IsActive);
    }

    [Fact]
    public void CustomerDocsAreWrittenAndReadBack()
    {
        int customer = Db.Customer("Docs");
        // ID 0 creates a row and returns it; passing that row's ID back updates it in place, so
        // only one document remains.
        DataTable written = engine.SetCustomerDocs(0, customer, true, "Contract", "c.pdf", 3, true);
        int id = Convert.ToInt32(Db.Single(written)["ID"]);

        engine.SetCustomerDocs(id, customer, false, "Contract 2", "c2.doc", 4, false);
        DataTable docs = engine.GetCustomerDocs(customer);

        Assert.Equal("Docs", docs.TableName);
        Assert.Equal("Contract 2", Db.Single(docs)["Title"]);
        // The flag is read back as the string "False", not a boolean.
        Assert.Equal("False", docs.Rows[0]["IsPDF"]);
    }

    [Fact]
    public void SubscriberNumberFlagsAndNumbersInProcess()
    {
        int customer = Db.Customer("Numbers");
        // The two calls differ only in the sixth and thirteenth arguments; the first is expected
        // to be active ("1") and in process.
        int inProcess = engine.SetManageSubscribernum(0, "0501111111", customer, "", 0, true, "", false, false, 0, false, false, true, 1, false);
        engine.SetManageSubscribernum(0, "0502222222", customer, "", 0, false, "", false, false, 0, false, false, false, 1, false);

        Assert.Equal("1", engine.GetSubnumberIsactiveByCustomer("0501111111", customer));
        Assert.Equal("0", engine.GetSubnumberIsactiveByCustomer("0502222222", customer));
        Assert.Contains(inProcess, Db.Column(engine.GetManageSubscribernumInprocess()));

        // A new customer starts with the flag false until SetIsReternFictive sets it.
        Assert.False(engine.GetIsReternFictive(customer));
        engine.SetIsReternFictive(customer, true);
        Assert.True(engine.GetIsReternFictive(customer));
    }

    [Fact]
    public void CallScriptQuestionsAndAnswers()
    {
        int script = Db.Id("INSERT INTO call_scripts () VALUES ()");
        int first = Db.Id("INSERT INTO script_questions (CallScriptID) VALUES (@p0)", script);
        int second = Db.Id("INSERT INTO script_questions (CallScriptID) VALUES (@p0)", script);
        int answer = Db.Id("INSERT INTO script_answers (QuestionID, IsActive) VALUES (@p0, 1)", first);
        int other = Db.Id("INSERT INTO script_answers (QuestionID, IsActive) VALUES (@p0, 1)", first);

        // The next question is the following one in the same script; the last one yields an empty
        // table.
        Assert.Equal(second, Convert.ToInt32(Db.Single(engine.GetNextQuestionInSscript(first))["ID"]));
        Assert.Empty(engine.GetNextQuestionInSscript(second).Rows);

        engine.SetPathInScript(script, "scripts/sales.xml");
        // Each script gives one row, its first question, with the script's stored path attached.
        DataRow firstOfScript = Assert.Single(engine.GetFiratQuestionAllScript(script - 1).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["CallScriptID"]) == script);
        Assert.Equal(first, Convert.ToInt32(firstOfScript["ID"]));
        Assert.Equal("scripts/sales.xml", firstOfScript["CallScriptPath"]);

        engine.SetIdxQuestionActive(first, 7, true);
        // Activating one answer deactivates its sibling, giving "1,0" in ID order.
        engine.SetIdxAnswerActive(first, answer);
        Assert.Equal("7,1", Db.Exec("SELECT CONCAT(QuestionTextID, ',', IsActive) FROM script_questions WHERE ID = @p0", first));
        Assert.Equal("1,0", Db.Exec("SELECT GROUP_CONCAT(IsActive ORDER BY ID) FROM script_answers WHERE QuestionID = @p0", first));
    }
}
