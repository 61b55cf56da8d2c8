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
            Assert.True(File.Exists(Prefs.FNAME));
        }

        [Fact]
        public void PrefsLoadCreatesMissingFile()
        {
            var f = Path.Combine(TempDir(), Prefs.FNAME);
            var p = Prefs.Load(f);
            Assert.True(File.Exists(f));
            var again = Prefs.Load(f);
            Assert.Equal(p.InstallGUID, again.InstallGUID);
            Assert.Equal(p.IT, again.IT);
        }

        [Fact]
        public void PrefsSaveRoundTrips()
        {
            var f = Path.Combine(TempDir(), Prefs.FNAME);
            Assert.True(Prefs.Save(f, new Prefs { UnlockKey = "k", checkUpdates = false, exportedChats = 3 }));
            var p = Prefs.Load(f);
            Assert.Equal("k", p.UnlockKey);
            Assert.False(p.checkUpdates);
            Assert.Equal(3, p.exportedChats);
        }

        [Fact]
        public void PrefsBrokenFileLoadsDefaults()
        {
            var f = Path.Combine(TempDir(), Prefs.FNAME);
            File.WriteAllText(f, "<Prefs><checkUpdates>false");
            var p = Prefs.Load(f);
            Assert.True(p.checkUpdates);
            Assert.NotEmpty(p.InstallGUID);
        }
    }
}
