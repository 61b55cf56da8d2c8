using CefSharp.WinForms;
using FacebookChatExport.Controls;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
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

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // CheckUpdates blocks on the network, so it runs off the UI thread; false or null shows nothing.
            if (prefs.checkUpdates) Task.Run(() =>
            {
                if (Utilities.CheckUpdates(null) == true) this.InvokeOnUiThreadIfRequired(OfferDownload);
            });
        }

        private void OfferDownload()
        {
            if (MessageBox.Show(this, "A newer version is available. Download it now?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                Process.Start(Utilities.url_downloadurl);
        }
    }
}
