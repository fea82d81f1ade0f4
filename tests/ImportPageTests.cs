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
}
