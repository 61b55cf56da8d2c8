/*
 * Keeps user settings in an XML file through XmlSerializer. Load reads the file into a Prefs; when
 * the file is missing, it builds defaults and tries to write them out with Save. Any other read
 * failure returns defaults without touching the file. Save removes the old file first, then writes
 * it, and reports success as a bool.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FacebookChatExport
{
    public class Prefs
    {
        public const string FNAME = "pref.xml";

        public string UnlockKey = String.Empty;
        public string InstallGUID = String.Empty;
        public long IT = 0;
        public bool checkUpdates = true;
        public int exportedChats = 0;

        /// <summary>
        /// Runs on every construction, including when XmlSerializer rebuilds an instance, so IT and
        /// InstallGUID get fresh values that are then overwritten by whatever the file holds.
        /// </summary>
        public Prefs()
        {
            IT = DateTime.Now.Ticks;
            InstallGUID = Guid.NewGuid().ToString();
        }

        public static Prefs Load(String fname)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(Prefs));

                using (StreamReader reader = new StreamReader(fname))
                {
                    Prefs instance = (Prefs)serializer.Deserialize(reader);
                    reader.Close();

                    return instance;
                }
            }
            catch (FileNotFoundException) {
                try
                {
                    var p = new Prefs();
                    Save(fname, p);
                    return p;
                }
                catch {
                    return new Prefs();
                }
            }
            catch (Exception)
            {
                return new Prefs();
            }
        }

        public static bool Save(String fname, Prefs f)
        {
            try
            {
                // Deletion errors are swallowed here because the StreamWriter below overwrites an
                // existing file anyway.
                if (File.Exists(fname))
                {
                    File.Delete(fname);
                }
            }
            catch { }
           
            try
            {
                var serializer = new XmlSerializer(typeof(Prefs));

                using (StreamWriter writer = new StreamWriter(fname))
                {
                    serializer.Serialize(writer, f);
                    writer.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }
    }
}
