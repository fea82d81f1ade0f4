/*
 * Starts the web site once for a test collection, and gives tests a Browser that acts like a user
 * on its pages. Site links a private folder to src, builds a fresh SQLite database from schema.sql
 * plus fixed rows, runs start.sh, and waits until the sign-in page answers. Browser keeps cookies,
 * the last URL and the last HTML, and Post builds its form from that HTML, so a Get or Post must
 * come first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// The site as ../start.sh starts it, on port 18080, serving a folder of its own: links to src/ but for
// App_Data (its own database, made from schema.sql with the rows below) and Import_Excel.
public sealed class Site : IDisposable
{
    public const string Address = "http://127.0.0.1:18080/FinanceMod/";
    /// <summary>
    /// Four folders up from the test output folder, which is the folder holding src, tests and
    /// start.sh.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string Folder = Directory.CreateTempSubdirectory("site").FullName;
    readonly Process start;

    /// <summary>
    /// Seed rows appended after the schema. The tests assert against them, so changing a value here
    /// changes the expected options and results in ImportPageTests.
    /// </summary>
    const string Rows = @"
insert into textvaltable values (13, 'Student', 'FinHr', 13), (14, 'Staff', 'FinHr', 14);
insert into Registration values ('R001', 101, 1, 2026, '2026-06-01', '1'), ('R002', 102, 1, 2026, '2026-06-01', '2');
insert into subjectchooser values ('R001', 1, 2026, '2026-06-01', '1'), ('R002', 1, 2026, '2026-06-01', '2');
insert into FM_HeaderMaster values (1, 'Tuition', 13), (2, 'Hostel', 13);
insert into FM_LedgerMaster values (1, 'Tuition Fee', 1, 'G1'), (2, 'Hostel Fee', 2, 'G2'), (3, 'Mess Fee', 2, 'G3'), (4, 'Deposit', 2, 'G4');
insert into acctinfo values ('Tuition Fee Account', 'G1', 1, 13), ('Hostel Fee Account', 'G2', 2, 13), ('Mess Fee Account', 'G3', 2, 13), ('Deposit Account', 'G4', 2, 13);
insert into Banktable values (1, 'State Bank', 'SB01');
insert into checkmaster_new values (1, 13);
insert into FM_FinYearMaster values (1, 13, 1), (2, 14, 0);
insert into FT_FinTransDetails values ('1'), ('2');
insert into Master_Settings values ('ChequeReturnType', '2', 6);";

    public Site()
    {
        // Append("bin") links bin even when src has no bin entry, and Distinct keeps it from being
        // linked twice. App_Data, Import_Excel and obj get no link, so the site's database and
        // uploads land in this folder instead of src.
        foreach (string name in Directory.GetFileSystemEntries(Path.Combine(Root, "src")).Select(Path.GetFileName).Append("bin").Distinct())
            if (name != "App_Data" && name != "Import_Excel" && name != "obj")
                File.CreateSymbolicLink(Path.Combine(Folder, name), Path.Combine(Root, "src", name));
        Directory.CreateDirectory(Path.Combine(Folder, "Import_Excel"));
        Directory.CreateDirectory(Path.Combine(Folder, "App_Data"));
        File.Copy(Path.Combine(Root, "src/App_Data/schema.sql"), Path.Combine(Folder, "App_Data/schema.sql"));
        Sql(File.ReadAllText(Path.Combine(Folder, "App_Data/schema.sql")) + Rows);
        // start.sh receives the port and the folder to serve through the PORT and SITE environment
        // variables.
        start = Process.Start(new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { Environment = { ["PORT"] = "18080", ["SITE"] = Folder } });
        using var client = new HttpClient();
        // Polls the sign-in page once a second, and fails the fixture if start.sh exits or five
        // minutes pass.
        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(1000))
        {
            Assert.False(start.HasExited || waited.Elapsed.TotalMinutes > 5, "the site did not start");
            try { if (client.GetAsync(Address + "HrIndexPage.aspx").Result.IsSuccessStatusCode) break; }
            catch (AggregateException) { }
        }
    }

    // Runs SQL on the site's database with sqlite3 and returns what it prints.
    public string Sql(string sql)
    {
        // sqlite3 reads the SQL from standard input. For queries it prints one line per row with
        // the columns joined by |, which is the text the tests compare against.
        var info = new ProcessStartInfo("sqlite3", Path.Combine(Folder, "App_Data/Enterprise.db")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var sqlite = Process.Start(info);
        sqlite.StandardInput.Write(sql);
        sqlite.StandardInput.Close();
        string output = sqlite.StandardOutput.ReadToEnd();
        sqlite.WaitForExit();
        return output.Trim();
    }

    public void Dispose()
    {
        // Ends the start.sh process with kill, then waits up to 30 seconds before deleting the
        // folder.
        Process.Start("kill", start.Id.ToString()).WaitForExit();
        start.WaitForExit(30000);
        Directory.Delete(Folder, true);
    }
}

/// <summary>
/// xUnit creates one Site for all classes in the site collection and disposes it after their tests,
/// which run one at a time.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// A browser's view of one page: it posts the page's form as __doPostBack and the submit buttons do.
public sealed class Browser
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public Uri Url;
    public string Html;

    public async Task<string> Get(string page)
    {
        return await Keep(await client.GetAsync(Site.Address + page));
    }

    public async Task<string> SignIn(string usercode, string collegecode)
    {
        // The import page sends a user who is not signed in to the sign-in page, whose form the
        // following post fills in.
        await Get("StudentBankStatemnetImport.aspx");
        return await Post("btnsignin", new() { ["txtusercode"] = usercode, ["txtcollegecode"] = collegecode });
    }

    // Posts the form with its hidden fields, text boxes, ticked boxes and chosen options, changed as given
    // (null unticks), through the submit button of that ID or with __EVENTTARGET set to the control.
    public async Task<string> Post(string control, Dictionary<string, string> changes = null, string file = "", byte[] content = null)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
            // As in a browser, an unticked checkbox is left out and a ticked one without a value
            // sends "on"; submit and file inputs are handled separately.
            if (name != null && type != "submit" && type != "file" && (type != "checkbox" || input.Value.Contains("checked=")))
                fields[name] = Attribute(input.Value, "value") ?? "on";
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\"(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Groups[2].Value, "<option (selected=\"selected\" )?value=\"([^\"]*)\"");
            // Uses the option marked selected, or else the first one, as a browser would send; a
            // select with no options sends nothing.
            var chosen = options.FirstOrDefault(option => option.Groups[1].Success) ?? options.FirstOrDefault();
            if (chosen != null)
                fields[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
        }
        foreach (var change in changes ?? new())
            if (change.Value == null) fields.Remove(Name(change.Key)); else fields[Name(change.Key)] = change.Value;
        // A submit button with that name is sent as pressed; any other control is named in
        // __EVENTTARGET, as __doPostBack would do.
        if (Regex.IsMatch(Html, "type=\"submit\" name=\"" + Regex.Escape(Name(control)) + "\""))
            fields[Name(control)] = "submit";
        else
            fields["__EVENTTARGET"] = Name(control);

        var form = new MultipartFormDataContent();
        foreach (var field in fields)
            form.Add(new StringContent(field.Value), "\"" + field.Key + "\"");
        foreach (Match input in Regex.Matches(Html, "<input type=\"file\" name=\"([^\"]+)\""))
        {
            // Every file input gets a part. With no content and the default empty name, this
            // matches what a browser sends when no file is chosen.
            var part = new ByteArrayContent(content ?? new byte[0]);
            part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + input.Groups[1].Value + "\"", FileName = "\"" + file + "\"" };
            form.Add(part);
        }
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return await Keep(await client.PostAsync(new Uri(Url, action), form));
    }

    async Task<string> Keep(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri;
        Html = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, Url + " answered " + response.StatusCode);
        return Html;
    }

    // The form name of the control whose ID is given.
    public string Name(string id)
    {
        // Matches name="…" or a __doPostBack('…') argument whose name ends with the ID after a $.
        // For example, btn_errorclose gives ctl00$MainContent$btn_errorclose. An ID that is not
        // found gives an empty string.
        return Regex.Match(Html, "(?:name=\"|__doPostBack\\(&#39;)((?:[^\"&]*\\$)?" + Regex.Escape(id) + ")(?:\"|&#39;)").Groups[1].Value;
    }

    static string Attribute(string tag, string name)
    {
        var found = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return found.Success ? WebUtility.HtmlDecode(found.Groups[1].Value) : null;
    }

    public string[] Options(string id)
    {
        var select = Regex.Match(Html, "<select name=\"[^\"]*\\$" + id + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(select, "value=\"([^\"]*)\">([^<]*)<").Select(o => o.Groups[1].Value + "=" + o.Groups[2].Value).ToArray();
    }

    public bool Ticked(string id)
    {
        // Matches a rendered id ending in _ID, for example cblmode_0 for the first item of
        // cblmode.
        return Regex.IsMatch(Html, "<input id=\"[^\"]*_" + id + "\" type=\"checkbox\" [^>]*checked=\"checked\"");
    }

    public string Text(string id)
    {
        // Gives the value attribute of the input whose name ends in $ID, or null when the input or
        // its value is missing.
        return Attribute(Regex.Match(Html, "<input [^>]*name=\"[^\"]*\\$" + id + "\"[^>]*>").Value, "value");
    }
}
