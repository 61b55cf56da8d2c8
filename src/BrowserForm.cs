using CefSharp.WinForms;
using System.Windows.Forms;

namespace FacebookChatExport
{
    /// <summary>
    /// The main window, filled by the embedded browser at the Facebook messages page.
    /// </summary>
    public class BrowserForm : Form
    {
        // The user's settings, from pref.xml in the working directory; created on the first start.
        private readonly Prefs prefs = Prefs.Load(Prefs.FNAME);

        public BrowserForm()
        {
            Text = "Facebook Chat Export";
            Controls.Add(new ChromiumWebBrowser("https://www.facebook.com/messages/") { Dock = DockStyle.Fill });
        }
    }
}
