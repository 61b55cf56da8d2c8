using CefSharp.WinForms;
using System.Windows.Forms;

namespace FacebookChatExport
{
    /// <summary>
    /// The main window, filled by the embedded browser at the Facebook messages page.
    /// </summary>
    public class BrowserForm : Form
    {
        public BrowserForm()
        {
            Text = "Facebook Chat Export";
            Controls.Add(new ChromiumWebBrowser("https://www.facebook.com/messages/") { Dock = DockStyle.Fill });
        }
    }
}
