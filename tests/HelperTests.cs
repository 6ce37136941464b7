/*
 * Unit tests of the static helpers, which need no database. They cover loose input conversion,
 * HTML and JavaScript escaping, the encryption round trip, and masking of hidden properties in a
 * request's ToString.
 */
using System;
using BrileVo.Common;
using BrileVo.Common.Static;
using Xunit;

public class HelperTests
{
    [Fact]
    public void InputConvertsLooselyToDefaults()
    {
        Assert.Equal("", IO.Input.Str(null));
        Assert.Equal("abc", IO.Input.Str("abcdef", 3));
        // A number with trailing text gives 0, not 12, while leading spaces are accepted.
        Assert.Equal(0, IO.Input.Num("12a"));
        Assert.Equal(42, IO.Input.Num(" 42"));
        Assert.True(IO.Input.Bool(true));
        Assert.True(IO.Input.Bool("1"));
        // 2.346 rounded to two places is 2.35.
        Assert.Equal(2.35f, IO.Input.Num("2.346", 2));
        // The text is read day-first.
        Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), IO.Input.DateT("13/12/2026 10:00"));
        // A date value read on a thread whose culture puts the month first
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        // A DateTime value comes back unchanged after the culture switch.
        Assert.Equal(new DateTime(2026, 5, 12, 9, 30, 0), IO.Input.DateT(new DateTime(2026, 5, 12, 9, 30, 0)));
        Assert.True(IO.Valid.Num("0123"));
        Assert.False(IO.Valid.Num("12.5"));
    }

    [Fact]
    public void OutputEscapesForHtmlAndJs()
    {
        // A newline becomes <br/>. With true, tags pass through and only the quote is escaped.
        Assert.Equal("&lt;b&gt;&quot;a&#39;<br/>", IO.Output.Html("<b>\"a'\n"));
        Assert.Equal("<b>&quot;</b>", IO.Output.Html("<b>\"</b>", true));
        // Backslashes and quotes gain a backslash, '>' becomes \x3e, a CRLF collapses to \n, and a
        // lone \r stays \r.
        Assert.Equal("a\\\\b\\n\\\"c\\'\\x3e\\nd\\re", IO.Output.Js("a\\b\r\n\"c'>\nd\re"));
    }

    [Fact]
    public void RijndaelRoundTrip()
    {
        string enc = RijndaelClass.EncryptIt("recordings/2026/12/call-17.wav");
        Assert.NotEqual("recordings/2026/12/call-17.wav", enc);
        Assert.Equal("recordings/2026/12/call-17.wav", RijndaelClass.DecryptIt(enc));
    }

    [Fact]
    public void PropsInfoMasksHiddenProperties()
    {
        var request = new CreateListennerPermissionRequest { UserCode = "123", UserId = 5, UserPassword = "secret" };
        string info = request.ToString();
        Assert.Contains("UserCode:=123\n", info);
        // The six-character password is shown as nine asterisks, so the mask length differs from
        // the value's.
        Assert.Contains("UserPassword:=*********\n", info);
        Assert.DoesNotContain("secret", info);
    }
}
