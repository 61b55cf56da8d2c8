/*
 * Tests the main form, the settings file and the update check, each with a fresh temporary
 * directory or a one-shot local HTTP server. Serve points Utilities.url_checkversion at that
 * server, and Dispose restores the value captured when the class was first used, so each test
 * starts from the shipped address. Tests that change the working directory do so first, because
 * BrowserForm loads Prefs.FNAME relative to it.
 */
using CefSharp.WinForms;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace FacebookChatExport.Tests
{
    // One class: the tests share the working directory and Utilities.url_checkversion.
    public class Tests : IDisposable
    {
        /// <summary>
        /// Read once, when the class is first used, before any test has changed the field.
        /// </summary>
        static readonly string vendorUrl = Utilities.url_checkversion;

        public void Dispose() => Utilities.url_checkversion = vendorUrl;

        static string LocalUrl()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped at once, so nothing
            // answers there until Serve starts its own listener.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // Points url_checkversion at a listener on 127.0.0.1 that answers one request with reply;
        // the task gives the query it was asked with.
        static Task<string> Serve(string reply)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(LocalUrl());
            listener.Start();
            // The query v=1.11 is part of the configured address; the tests expect CheckUpdates to
            // send it back unchanged and to append r1 when given one.
            Utilities.url_checkversion = listener.Prefixes.Single() + "currentver.php?v=1.11";
            return Task.Run(() =>
            {
                var ctx = listener.GetContext();
                ctx.Response.KeepAlive = false; // else Mono's listener may write to the socket again on Close
                ctx.Response.Close(Encoding.UTF8.GetBytes(reply), false);
                listener.Close();
                // The query string, for example "?v=1.11&r1=x", lets tests check what CheckUpdates
                // sent.
                return ctx.Request.Url.Query;
            });
        }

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
            // The form's Prefs field creates the file in the working directory, which was made
            // empty above.
            Assert.True(File.Exists(Prefs.FNAME));
        }

        [Fact]
        public void PrefsLoadCreatesMissingFile()
        {
            var f = Path.Combine(TempDir(), Prefs.FNAME);
            var p = Prefs.Load(f);
            // The second load reads the file the first one wrote, so both show the same generated
            // values.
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
            // Truncated XML: loading must fall back to defaults rather than keep the partial
            // false.
            File.WriteAllText(f, "<Prefs><checkUpdates>false");
            var p = Prefs.Load(f);
            Assert.True(p.checkUpdates);
            Assert.NotEmpty(p.InstallGUID);
        }

        [Theory, InlineData(true), InlineData(false)]
        public void ShownFormAsksVersionServerOnlyWhenPrefsSay(bool checkUpdates)
        {
            Directory.SetCurrentDirectory(TempDir());
            Prefs.Save(Prefs.FNAME, new Prefs { checkUpdates = checkUpdates });
            var served = Serve("1.11");
            using (var form = new BrowserForm())
            {
                form.Show();
                // Pumps messages for at most 40 × 50 ms = 2 s so OnShown's background request can
                // reach the server; the reply 1.11 is not newer, so no dialog opens to block the
                // test.
                for (int i = 0; i < 40 && !served.IsCompleted; i++) { Application.DoEvents(); Thread.Sleep(50); }
            }
            // With checkUpdates false no request arrives, so the task is still waiting when
            // checked.
            Assert.Equal(checkUpdates, served.IsCompleted);
        }

        /// <summary>
        /// "1.12" is newer than this version; an equal, empty or non-numeric reply gives false, not
        /// null.
        /// </summary>
        [Theory, InlineData("1.12", true), InlineData("1.11", false), InlineData("", false), InlineData("new", false)]
        public void CheckUpdatesComparesReplyWithThisVersion(string reply, bool expected)
        {
            var served = Serve(reply);
            Assert.Equal(expected, Utilities.CheckUpdates(null));
            Assert.Equal("?v=1.11", served.Result);
        }

        [Fact]
        public void CheckUpdatesSendsAddParamAsR1()
        {
            var served = Serve("1.11");
            Utilities.CheckUpdates("x");
            Assert.Equal("?v=1.11&r1=x", served.Result);
        }

        [Fact]
        public void CheckUpdatesWithoutServerGivesNull()
        {
            // Nothing listens on this port, so the request fails and CheckUpdates reports null
            // instead of a bool.
            Utilities.url_checkversion = LocalUrl();
            Assert.Null(Utilities.CheckUpdates(null));
        }
    }
}
