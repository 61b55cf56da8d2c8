// Stand-in for CefSharp (Chromium Embedded Framework): the real library is not served by NuGet here
// and needs Windows' native Chromium. It has only what the program calls and renders no web page.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CefSharp
{
    public class CefSettings
    {
        public string CachePath { get; set; }
    }

    public static class Cef
    {
        public static void EnableHighDPISupport() { }

        public static bool Initialize(CefSettings settings, bool performDependencyCheck, object browserProcessHandler)
        {
            if (!string.IsNullOrEmpty(settings.CachePath)) Directory.CreateDirectory(settings.CachePath);
            return true;
        }
    }
}

namespace CefSharp.WinForms
{
    /// <summary>Keeps the address it was asked to open and paints it as plain text.</summary>
    public class ChromiumWebBrowser : Control
    {
        public string Address { get; }

        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Address, Font, Point.Empty, ForeColor);
        }
    }
}
