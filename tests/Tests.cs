using CefSharp.WinForms;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FacebookChatExport.Tests
{
    // One class: the tests share the working directory and Utilities.url_checkversion.
    public class Tests
    {
        static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void StartOpensMessagesPage()
        {
            Directory.SetCurrentDirectory(TempDir());
            using (var form = new BrowserForm())
            {
                var browser = form.Controls.OfType<ChromiumWebBrowser>().Single();
                Assert.Equal("https://www.facebook.com/messages/", browser.Address);
            }
        }
    }
}
