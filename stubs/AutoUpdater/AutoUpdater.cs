// Stand-in for AutoUpdater.NET (no registry serves it): the members the program uses. Start(url)
// downloads the update XML (<item><version/><url/><mandatory/></item>) in the background, compares
// its version with the running program's and reports the result on the UI thread.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public enum RemindLaterFormat { Minutes, Hours, Days }

    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

    public class UpdateInfoEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        public bool IsUpdateAvailable { get; set; }
        public string DownloadURL { get; set; }
        public Version CurrentVersion { get; set; }
        public Version InstalledVersion { get; set; }
        public bool? Mandatory { get; set; }
    }

    public static class AutoUpdater
    {
        /// <summary>
        /// This stub never reads these four settings, so its prompt offers no skip or remind-later
        /// choice; AutoUpdater.NET applies them to the buttons of its update dialog.
        /// </summary>
        public static bool ShowSkipButton = true;
        public static bool LetUserSelectRemindLater = true;
        public static RemindLaterFormat RemindLaterTimeSpan = RemindLaterFormat.Days;
        public static int RemindLaterAt = 2;

        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        public static void Start(string appCast)
        {
            SynchronizationContext ui = SynchronizationContext.Current ?? new SynchronizationContext();
            new Thread(() =>
            {
                UpdateInfoEventArgs args = Check(appCast);
                ui.Post(_ => Report(args), null);
            }) { IsBackground = true }.Start();
        }

        private static UpdateInfoEventArgs Check(string appCast)
        {
            UpdateInfoEventArgs args = new UpdateInfoEventArgs
            {
                InstalledVersion = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version
            };
            try
            {
                using (WebClient client = new WebClient())
                {
                    XElement item = XDocument.Parse(client.DownloadString(appCast)).Root;
                    args.CurrentVersion = new Version(item.Element("version").Value.Trim());
                    args.DownloadURL = item.Element("url")?.Value.Trim();
                    args.Mandatory = string.Equals(item.Element("mandatory")?.Value.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                    args.IsUpdateAvailable = args.CurrentVersion > args.InstalledVersion;
                }
            }
            catch (Exception e)
            {
                args.Error = e;
            }
            return args;
        }

        /// <summary>
        /// With no handler registered, this stub asks with a yes/no message box and downloads on
        /// the UI thread with no progress window, where AutoUpdater.NET shows its own update form
        /// and download dialog.
        /// </summary>
        private static void Report(UpdateInfoEventArgs args)
        {
            if (CheckForUpdateEvent != null)
                CheckForUpdateEvent(args);
            else if (args.Error == null && args.IsUpdateAvailable &&
                     MessageBox.Show($"There is new version {args.CurrentVersion} available. You are using version {args.InstalledVersion}. Do you want to update the application now?",
                         "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes &&
                     DownloadUpdate(args))
                Application.Exit();
        }

        /// <summary>Downloads the installer named in the update XML and starts it.</summary>
        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(args.DownloadURL).LocalPath));
            using (WebClient client = new WebClient())
                client.DownloadFile(args.DownloadURL, file);
            Process.Start(file);
            return true;
        }
    }
}
