// Sign-in stand-in: the product's own sign-in is not in these files.
using System;
using System.Web.Security;
using System.Web.UI.WebControls;

public partial class HrIndexPage : System.Web.UI.Page
{
    protected TextBox txtusercode;
    protected TextBox txtcollegecode;

    protected void btnsignin_Click(object sender, EventArgs e)
    {
        Session["usercode"] = txtusercode.Text.Trim();
        Session["collegecode"] = txtcollegecode.Text.Trim();
        if (Request.QueryString["ReturnUrl"] != null)
            FormsAuthentication.RedirectFromLoginPage(txtusercode.Text.Trim(), false);
        else
        {
            // Mono's RedirectFromLoginPage goes to index.aspx, not to defaultUrl, when there is no ReturnUrl.
            FormsAuthentication.SetAuthCookie(txtusercode.Text.Trim(), false);
            Response.Redirect(FormsAuthentication.DefaultUrl);
        }
    }
}
