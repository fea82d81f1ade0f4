using System.Threading.Tasks;
using Xunit;

[Collection("site")]
public class ImportPageTests
{
    [Fact]
    public async Task SignedInUserSeesTheCollegesLists()
    {
        var browser = new Browser();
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
        await browser.Get("StudentBankStatemnetImport.aspx");
        Assert.EndsWith("/FinanceMod/HrIndexPage.aspx", browser.Url.AbsolutePath);
        Assert.Contains("ReturnUrl=", browser.Url.Query);
    }
}
