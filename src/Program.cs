using CefSharp;
using System;
using System.Windows.Forms;
using System.IO;

namespace FacebookChatExport
{
    public class Program
    {
        [STAThread]
        public static void Main()
        {

            // High DPI support is enabled before Cef.Initialize.
            Cef.EnableHighDPISupport();

            // Cef.Initialize is called once before any browser is created; the browser form relies
            // on it.
            var settings = new CefSettings()
            {
                //By default CefSharp will use an in-memory cache, you need to specify a Cache Folder to persist data
                CachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"FBExport\Cache")
            };

            //Perform dependency check to make sure all relevant resources are in our output directory.
            Cef.Initialize(settings, performDependencyCheck: true, browserProcessHandler: null);

            var browser = new BrowserForm();
            Application.Run(browser);
        }
    }
}
