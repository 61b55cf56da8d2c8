/*
 * Asks a remote endpoint for the newest version number and compares it with this build's 1.11. The
 * result is true for a newer version, false for an empty, unparsable, non-positive or not-newer
 * reply, and null when the request throws. getWebClient supplies the client, with default
 * credentials set on a proxy that has none.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace FacebookChatExport
{
    class Utilities
    {
        /// <summary>
        /// The query carries this build's version, and CheckUpdates compares against the same number,
        /// so both must change together.
        /// </summary>
        public static string url_checkversion = "http://www.vendor-site.example/currentver.php?v=" + 1.11;
        public static string url_downloadurl = "http://www.vendor-site.example/download.php?up=1";

        public static bool? CheckUpdates(string addParam)
        {
            WebClient wb = null;
            try
            {
                wb = getWebClient();
                string res = null;
                if (String.IsNullOrEmpty(addParam)) res = wb.DownloadString(url_checkversion);
                else res = wb.DownloadString(url_checkversion + "&r1=" + addParam);
                                
                if (String.IsNullOrEmpty(res)) return false;

                double ver = 0;
                // InvariantCulture keeps the dot as the decimal separator, and a failed parse
                // leaves ver at 0, which the next check turns into false; for example, a reply of
                // 1.12 returns true, and 1.11 returns false.
                double.TryParse(res, System.Globalization.NumberStyles.Any,
                  System.Globalization.CultureInfo.InvariantCulture, out ver);

                if (ver <= 0) return false;

                if (ver > 1.11) return true;
                return false;
            }
            catch (Exception) { return null; }
            finally { if (wb != null) wb.Dispose(); }
        }


        public static WebClient getWebClient()
        {
            WebClient wc = new WebClient();
            if (wc.Proxy != null)
            {
                if (wc.Proxy.Credentials == null) wc.Proxy.Credentials = CredentialCache.DefaultCredentials;
            }

            return wc;
                  
        }
    }
}
