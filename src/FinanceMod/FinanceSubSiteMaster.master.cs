/*
 * Runs the finance sub-site master page. It shows an inactivity message passed in the query
 * string. On first load it shows either the settings link or the home-link panel, depending on
 * whether the URL contains HrSettings.aspx. On logout it ends the forms-authentication session,
 * then redirects to a start page chosen from the referring page's file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class FinanceSubSite : System.Web.UI.MasterPage
{
    protected void Page_Init(object sender, EventArgs e)
    {
        // Runs in Init, so the alert is set before any Page_Load. The value comes straight from
        // the URL and is HTML-encoded before it is written into the label.
        if (Request.QueryString["You_Are_Inactive_Message"] != null)
        {
            imgAlert.Visible = true;
            lbl_alert.Text = HttpUtility.HtmlEncode(Request.QueryString["You_Are_Inactive_Message"]);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {
                // Checked only on the first request; on postbacks the visibility set here is left
                // as it is.
                if (Request.RawUrl.Contains("HrSettings.aspx"))
                {
                    HyperLink1.Visible = true;
                    panelHomelink.Visible = false;
                }
                else
                {
                    HyperLink1.Visible = false;
                    panelHomelink.Visible = true;
                }
            }
        }
        catch (Exception)
        {
        }
    }
    protected void btnLogout_Click(object sender, EventArgs e)
    {
        try
        {
            FormsAuthentication.SignOut();
            if (Request.UrlReferrer != null)
            {
                // Example: a referrer path ending in PcollegesHome.aspx lowercases to
                // pcollegeshome.aspx, contains pcolleges, and goes to the pre-admission index. Any
                // other page, or no referrer at all, goes to HrIndexPage.aspx.
                string pageName = System.IO.Path.GetFileName(Request.UrlReferrer.AbsolutePath).ToLower();
                if (pageName.Contains("pcolleges"))
                    Response.Redirect("../PreAdmission/PcollegesIndexPage.aspx");
                else
                    Response.Redirect("HrIndexPage.aspx");
            }
            else
                Response.Redirect("HrIndexPage.aspx");
        }
        catch (Exception ex)
        {
            new DAccess2().WriteErrorLog(ex);
        }
    }

    protected void btnError_Click(object sender, EventArgs e)
    {
        try
        {
            // Only the alert image is hidden; the label text set in Page_Init is left unchanged.
            if (imgAlert.Visible == true)
            {
                imgAlert.Visible = false;
            }
        }
        catch (Exception ex)
        {
            new DAccess2().WriteErrorLog(ex);
        }
    }
}
