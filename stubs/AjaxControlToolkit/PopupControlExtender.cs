// Stand-in for AjaxControlToolkit's PopupControlExtender (AjaxControlToolkit is not served by NuGet):
// only what the page sets. In the browser the panel named by PopupControlID stays hidden until the
// box named by TargetControlID is clicked, then shows just below that box; a click elsewhere hides it.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public enum PopupControlPopupPosition
    {
        Bottom
    }

    public class PopupControlExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public PopupControlPopupPosition Position { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer.FindControl(TargetControlID);
            Control popup = NamingContainer.FindControl(PopupControlID);
            writer.Write("<script type=\"text/javascript\">(function () {"
                + " var t = document.getElementById('" + target.ClientID + "'), p = document.getElementById('" + popup.ClientID + "');"
                + " p.style.display = 'none'; p.style.position = 'absolute';"
                + " t.onclick = function () { var r = t.getBoundingClientRect(); p.style.left = (r.left + window.scrollX) + 'px';"
                + " p.style.top = (r.bottom + window.scrollY) + 'px'; p.style.display = 'block'; };"
                + " document.addEventListener('click', function (e) { if (e.target != t && !p.contains(e.target)) p.style.display = 'none'; });"
                + " })();</script>");
        }
    }
}
