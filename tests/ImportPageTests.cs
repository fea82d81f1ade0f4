/*
 * Drives the bank statement import page through Browser against the shared Site. Each test signs
 * in with a user code and a college code, posts controls, and checks the returned HTML. The import
 * tests also read the database through Site.Sql. All tests share one database, so rows written by
 * an import stay there for later tests.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Belongs to the site collection, so every test here uses the one Site started for that collection
/// and its single database.
/// </summary>
[Collection("site")]
public class ImportPageTests
{
    /// <summary>
    /// The shared fixture; its Sql reads and writes the same database the site uses.
    /// </summary>
    readonly Site site;
    // Sheet1: headings, then R001 1500 on 15/08/2026 (receipt RC101), R002 2000.6 on 06/08/2026 (RC102), R001 500 on 20/08/2026 (RC103).
    static readonly byte[] Statement = File.ReadAllBytes(Path.Combine(Site.Root, "tests/statement.xlsx"));

    public ImportPageTests(Site site)
    {
        this.site = site;
    }

    [Fact]
    public async Task SignedInUserSeesTheCollegesLists()
    {
        var browser = new Browser();
        // The expected lists come from the rows Site seeds, such as member type 13 Student and the
        // State Bank account SB01.
        await browser.SignIn("5", "13");
        Assert.EndsWith("/FinanceMod/StudentBankStatemnetImport.aspx", browser.Url.AbsolutePath);
        Assert.Equal(new[] { "13=Student" }, browser.Options("ddlmemtype"));
        Assert.Equal(new[] { "SB01=State Bank" }, browser.Options("ddlbank"));
        Assert.True(browser.Ticked("cbmode") && browser.Ticked("cblmode_0") && browser.Ticked("cblmode_1"));
        Assert.Equal("Mode(2)", browser.Text("txtmode"));
        Assert.Equal(new[] { "1=Tuition", "2=Hostel" }, browser.Options("ddlheader"));
        Assert.Equal(new[] { "Tuition Fee Account=Tuition Fee" }, browser.Options("ddlledger"));
    }

    [Fact]
    public async Task SelectAllTicksAndUnticksEveryMode()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        // A null change leaves cbmode out of the post, the way a browser sends an unticked box, so
        // select-all is cleared.
        await browser.Post("cbmode", new() { ["cbmode"] = null });
        Assert.False(browser.Ticked("cblmode_0") || browser.Ticked("cblmode_1"));
        Assert.Equal("--Select--", browser.Text("txtmode"));
        await browser.Post("cbmode", new() { ["cbmode"] = "on" });
        Assert.True(browser.Ticked("cblmode_0") && browser.Ticked("cblmode_1"));
        Assert.Equal("Mode(2)", browser.Text("txtmode"));
    }

    [Fact]
    public async Task SingleModesCountAndTickSelectAll()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        // cblmode$1 is the second mode's box; leaving it out unticks only that mode, so one of the
        // two remains.
        await browser.Post("cblmode$1", new() { ["cblmode$1"] = null });
        Assert.Equal("Mode(1)", browser.Text("txtmode"));
        Assert.False(browser.Ticked("cbmode"));
        await browser.Post("cblmode$1", new() { ["cblmode$1"] = "2" });
        Assert.Equal("Mode(2)", browser.Text("txtmode"));
        Assert.True(browser.Ticked("cbmode"));
    }

    [Fact]
    public async Task HeaderChangeFillsItsFeeLedgers()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        await browser.Post("ddlheader", new() { ["ddlheader"] = "2" });
        Assert.Equal(new[] { "Hostel Fee Account=Hostel Fee", "Mess Fee Account=Mess Fee" }, browser.Options("ddlledger"));
    }

    [Fact]
    public async Task HelpShowsTheFileOrderUntilOk()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        await browser.Post("lnkhelp");
        Assert.Contains("Order of Import File are: Vouchnumber as Receipt number", browser.Html);
        Assert.Contains("name=\"ctl00$MainContent$btn_errorclose\" value=\"ok\"", browser.Html);
        await browser.Post("btn_errorclose");
        Assert.DoesNotContain("Order of Import File", browser.Html);
        Assert.DoesNotContain("imgdiv2", browser.Html);
    }

    [Fact]
    public async Task InactiveMessageShowsInTheMasterUntilItsButton()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        await browser.Get("StudentBankStatemnetImport.aspx?You_Are_Inactive_Message=Account%20inactive");
        Assert.Contains(">Account inactive</span>", browser.Html);
        // The message arrives URL-encoded and must come back HTML-encoded, so "Fees < 5000 & due"
        // is shown as Fees &lt; 5000 &amp; due.
        await browser.Get("StudentBankStatemnetImport.aspx?You_Are_Inactive_Message=Fees%20%3C%205000%20%26%20due");
        Assert.Contains(">Fees &lt; 5000 &amp; due</span>", browser.Html);
        await browser.Post("btnError");
        Assert.DoesNotContain("Account inactive", browser.Html);
    }

    [Fact]
    public async Task LogoutSignsOutToTheSignInPage()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        await browser.Post("btnLogout");
        Assert.EndsWith("/FinanceMod/HrIndexPage.aspx", browser.Url.AbsolutePath);
        // After logout the import page can no longer be reached; the request is sent back to
        // sign-in with a ReturnUrl that names the page.
        await browser.Get("StudentBankStatemnetImport.aspx");
        Assert.EndsWith("/FinanceMod/HrIndexPage.aspx", browser.Url.AbsolutePath);
        Assert.Contains("ReturnUrl=", browser.Url.Query);
    }

    [Fact]
    public async Task ImportAddsTheSheetsPaymentsToTheStudentsFeeRows()
    {
        // R001's August row of another ledger, which the import leaves alone
        site.Sql("insert into FT_FeeAllot (HeaderFK, LedgerFK, FeeAmount, DeductAmout, BalAmount, MemberType, App_No, Deduction, Roll_No, MonthYear, College_Code) values (2, 2, 700, 0, 700, 1, 101, 2, 'R001', '202608', 13);");
        var browser = new Browser();
        await browser.SignIn("5", "13");
        // Uploads statement.xlsx through the page's file input while pressing btnimport.
        await browser.Post("btnimport", null, "statement.xlsx", Statement);
        Assert.Contains(">Imported Successfully</span>", browser.Html);
        const string rows = "select Roll_No, FeeAmount, DeductAmout, BalAmount, ReceiptNo, MonthYear, College_Code from FT_FeeAllot where LedgerFK = 1 order by Roll_No;";
        // Each row lists Roll_No, FeeAmount, DeductAmout, BalAmount, ReceiptNo, MonthYear and
        // College_Code. R001's two payments, 1500 and 500, sum to 2000 with its later receipt
        // RC103, and R002's 2000.6 appears as 2001.
        Assert.Equal("R001|1500|2000|2000|RC103|202608|13\nR002|2001|2001|2001|RC102|202608|13", site.Sql(rows));
        browser = new Browser();
        await browser.SignIn("6", "13");  // ChequeReturnType 2: the students' own modes
        await browser.Post("btnimport", null, "statement.xlsx", Statement);
        // Importing the same sheet again as user 6 adds the same amounts once more: 2000 + 2000 =
        // 4000 and 2001 + 2001 = 4002, while FeeAmount and the receipts stay the same.
        Assert.Equal("R001|1500|4000|4000|RC103|202608|13\nR002|2001|4002|4002|RC102|202608|13", site.Sql(rows));
        // The seeded LedgerFK 2 row is left untouched by both imports.
        Assert.Equal("700|0|700", site.Sql("select FeeAmount, DeductAmout, BalAmount from FT_FeeAllot where LedgerFK = 2;"));
    }

    [Fact]
    public async Task ImportNeedsAFileAndADefaultFinanceYear()
    {
        var browser = new Browser();
        await browser.SignIn("5", "13");
        // Posts with an empty file part and no file name, so the page asks for a file.
        await browser.Post("btnimport");
        Assert.Contains(">Please select the file</span>", browser.Html);
        browser = new Browser();
        // Signing in to college 14 must bring up the finance-year message and leave no fee rows
        // for that college.
        await browser.SignIn("5", "14");
        await browser.Post("btnimport", null, "statement.xlsx", Statement);
        Assert.Contains(">Finance Year Not Yet Defined. Please go to Finance Settings", browser.Html);
        Assert.Equal("0", site.Sql("select count(*) from FT_FeeAllot where College_Code = 14;"));
    }
}
