using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Manager.DownloadManager
{
    /// <summary>
    /// Update check of the program and of the lens data: reads the update information texts
    /// (UpdInfoA.txt for the program, UpdInfoL.txt for the lens data) from the update address in
    /// the settings ("Update/URL"), compares their versions with the installed ones and fetches
    /// the lens data archive (LpdUpd.zip) into the lens data folder.
    /// </summary>
    public class DownloadManager
    {
        public enum UPDATE_APP
        {
            CANCEL,
            /// <summary>The update information could not be read.</summary>
            DISCONNECTED,
            EXIT,
            /// <summary>A newer program is offered.</summary>
            APPLICATION,
            /// <summary>Newer lens data is offered.</summary>
            LENS,
            UPD_NO,
            UPD_NO_UPDATE,
            UPD_APP_ERROR,
            UPD_APP_REQUEST,
            UPD_APP_AVAIL,
            UPD_LENS_AVAIL,
            UPD_APPLENS_AVAIL,
        }

        private const string APP_INFO_FILE = "UpdInfoA.txt";
        private const string LENS_INFO_FILE = "UpdInfoL.txt";
        private const string LENS_ZIP_FILE = "LpdUpd.zip";

        /// <summary>Folder of the installed lens data, beside the settings of the user.</summary>
        private static string lensDataDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DORTANEX", "LanveNor6", "LensData");
            }
        }

        /// <summary>Text of file name at the update address; null when it cannot be read.</summary>
        private static string download(string name)
        {
            string url = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Update/URL");
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString(url.TrimEnd('/') + "/" + name);
                }
            }
            catch (WebException)
            {
                return null;
            }
        }

        /// <summary>First line "version" of an update information text, second line the page.</summary>
        private static void parseInfo(string text, out string version, out string page)
        {
            string[] lines = text.Replace("\r", "").Split('\n');
            version = lines.Length > 0 ? lines[0].Trim() : "";
            page = lines.Length > 1 ? lines[1].Trim() : "";
        }

        private static bool isNewer(string offered, string installed)
        {
            Version a, b;
            if (Version.TryParse(offered, out a) && Version.TryParse(installed, out b))
            {
                return a > b;
            }
            return string.CompareOrdinal(offered, installed) > 0;
        }

        /// <summary>
        /// Reads the program's update information: HPVersion gets its download page and
        /// downAppVer the offered version. APPLICATION when it is newer than this program,
        /// UPD_NO_UPDATE when not, DISCONNECTED when it cannot be read.
        /// </summary>
        public UPDATE_APP startFileDownloadUpdInfoATxt(ref string HPVersion, ref string downAppVer)
        {
            string text = download(APP_INFO_FILE);
            if (text == null)
            {
                return UPDATE_APP.DISCONNECTED;
            }
            string version, page;
            parseInfo(text, out version, out page);
            downAppVer = version;
            HPVersion = page;
            string installed = typeof(DownloadManager).Assembly.GetName().Version.ToString();
            return isNewer(version, installed) ? UPDATE_APP.APPLICATION : UPDATE_APP.UPD_NO_UPDATE;
        }

        /// <summary>
        /// Reads the lens data's update information: localLensVer gets the installed revision,
        /// downLensVer the offered one. LENS when the offered one is newer, UPD_NO_UPDATE when
        /// not, DISCONNECTED when it cannot be read.
        /// </summary>
        public UPDATE_APP startFileDownloadUpdInfoLTxtForCheck(ref string localLensVer, ref string downLensVer)
        {
            localLensVer = localUpdInfoLTxtRev();
            string text = download(LENS_INFO_FILE);
            if (text == null)
            {
                return UPDATE_APP.DISCONNECTED;
            }
            string version, page;
            parseInfo(text, out version, out page);
            downLensVer = version;
            return isNewer(version, localLensVer) ? UPDATE_APP.LENS : UPDATE_APP.UPD_NO_UPDATE;
        }

        /// <summary>Revision of the installed lens data ("" when none is installed).</summary>
        public string localUpdInfoLTxtRev()
        {
            string path = Path.Combine(lensDataDirectory, LENS_INFO_FILE);
            if (!File.Exists(path))
            {
                return "";
            }
            string version, page;
            parseInfo(File.ReadAllText(path), out version, out page);
            return version;
        }

        /// <summary>
        /// Result of a download started in the background: 0 done, -1 cancelled, 101 nothing
        /// newer to fetch, 102 the update address cannot be reached, 201 no room to unpack, 301
        /// no update address set. It is reported on the thread that started the download (the
        /// window's), as the window's timers and boxes need.
        /// </summary>
        public delegate bool NotifyDownloadResult(Int32 code);

        private volatile bool m_bCancel = false;

        /// <summary>
        /// Reads the lens data's update information in the background and reports whether newer
        /// lens data is offered.
        /// </summary>
        public void startFileDownloadUpdInfoLTxt(NotifyDownloadResult notify)
        {
            m_bCancel = false;
            SynchronizationContext caller = SynchronizationContext.Current;
            new Thread(() =>
            {
                int code;
                if (string.IsNullOrEmpty(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Update/URL")))
                {
                    code = 301;
                }
                else
                {
                    string local = "", offered = "";
                    UPDATE_APP result = startFileDownloadUpdInfoLTxtForCheck(ref local, ref offered);
                    code = (result == UPDATE_APP.DISCONNECTED) ? 102 : (result == UPDATE_APP.LENS ? 0 : 101);
                }
                caller.Post(state => notify(m_bCancel ? -1 : code), null);
            }) { IsBackground = true }.Start();
        }

        /// <summary>Cancels the lens data download in progress.</summary>
        public void startFileDownloadUpdInfoLTxt()
        {
            m_bCancel = true;
        }

        /// <summary>Fetches and unpacks the lens data in the background and reports the result.</summary>
        public void startFileDownloadLpdUpdZip(NotifyDownloadResult notify)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            new Thread(() =>
            {
                int code;
                if (m_bCancel)
                {
                    code = -1;
                }
                else if (string.IsNullOrEmpty(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Update/URL")))
                {
                    code = 301;
                }
                else
                {
                    try
                    {
                        code = startFileDownloadLpdUpdZipAuto() ? 0 : 102;
                    }
                    catch (IOException)
                    {
                        code = 201;
                    }
                }
                caller.Post(state => notify(code), null);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Fetches the lens data archive and its information text and unpacks them into the lens
        /// data folder. Returns false when they cannot be fetched.
        /// </summary>
        public bool startFileDownloadLpdUpdZipAuto()
        {
            string url = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Update/URL");
            string info = download(LENS_INFO_FILE);
            if (string.IsNullOrEmpty(url) || info == null)
            {
                return false;
            }
            Directory.CreateDirectory(lensDataDirectory);
            string zip = Path.Combine(lensDataDirectory, LENS_ZIP_FILE);
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url.TrimEnd('/') + "/" + LENS_ZIP_FILE, zip);
                }
                using (ZipArchive archive = ZipFile.OpenRead(zip))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (entry.Name.Length == 0) continue;
                        entry.ExtractToFile(Path.Combine(lensDataDirectory, entry.Name), true);
                    }
                }
                File.WriteAllText(Path.Combine(lensDataDirectory, LENS_INFO_FILE), info);
                return true;
            }
            catch (WebException)
            {
                return false;
            }
            finally
            {
                if (File.Exists(zip)) File.Delete(zip);
            }
        }
    }
}
