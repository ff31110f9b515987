/*
 * Checks a remote XML file for a newer build of the program and offers it to the user. UpdateNow
 * starts one background thread at a time, guarded by a shared flag. That thread calls Connected to
 * fetch a version number and a download address into static fields, then compares them through
 * UpdateAvailable. Results are reported through Show, which routes dialogs to the first open
 * form's thread. The silent flag hides the error and no-update messages for a single check.
 */
#region

using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace MarkITNow
{
    public class UpdateApp
    {
        private static Thread t;
        public static string urlpath = "https://updates.example/markitnow/update.xml";
        #region Run-Time Variables

        public static int iVersion = 0;
        public static string downloadpath = "";
        /// <summary>
        /// Set before the worker thread starts and cleared once it has shown its prompt or
        /// finished, so calls to UpdateNow while a check is running are ignored.
        /// </summary>
        public static bool bWaiting = false;
        #endregion

        /// <summary>
        /// Hides the connection error and the already-latest message but not the update prompt; the
        /// worker resets it to false at the end of every check, so callers must set it again before
        /// each quiet check.
        /// </summary>
        public static bool silent = false;

        // manual check update
        public static void UpdateNow()
        {
            if (bWaiting)
            {
                return;
            }
            // On the first call t is still null, so the call throws and the empty catch lets the
            // check go on.
            try
            {
                // abort any current threads
                t.Abort();
            }
            catch
            {
            }
            t = new Thread(new ThreadStart(UpdateNowThread));
            bWaiting = true;
            t.Start();
        }

        // manual check update
        public static void UpdateNowThread()
        {
            if(!Connected())
            {
                if(!silent)
                    Show("Error connecting to update server", "Error: Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bWaiting = false;
                silent = false;
                return;
            }

            if (UpdateAvailable())
            {
                // if new version, prompt for download
                // prompt the download
                DialogResult result = Show("Update to version " + Version.ToVersion(iVersion) + " is available. Would you like to update?", "Update Available",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                // Cleared as soon as the user answers, so a new check may start before the
                // download address is handled.
                bWaiting = false;
                if (result == DialogResult.Yes)
                {
                    Uri link;
                    // Only an absolute http or https address from the XML is passed on; anything
                    // else, such as a file path or empty text, is dropped without a message.
                    if (Uri.TryCreate(downloadpath, UriKind.Absolute, out link) &&
                        (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
                    {
                        TrialForm.Open(link.AbsoluteUri);
                    }
                }
            }
            else
            {
                // if no download, say so
                if(!silent)
                    Show("You already have the latest version: " + Version.ToVersion(Version.iVersion), 
                        "No update avaiable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bWaiting = false;
            }
            silent = false;
        }

        // Mono draws text from one thread at a time only, so the messages are shown on the
        // thread of the program's windows.
        private static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The first open form stands for the window thread; with no forms open the box is
            // shown on the calling thread.
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main != null && main.InvokeRequired)
                return (DialogResult)main.Invoke(new Func<DialogResult>(delegate { return MessageBox.Show(text, caption, buttons, icon); }));
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static bool Connected()
        {
            XmlDocument MyXmlDoc = new XmlDocument();
            XmlTextReader reader = new XmlTextReader(urlpath);
            // A document carrying a DTD makes Load throw, which the catch below turns into false.
            reader.DtdProcessing = DtdProcessing.Prohibit;
            try
            {
                MyXmlDoc.Load(reader);
            }
            catch (Exception)
            {
                reader.Close();
                return false;
            }
            try
            {
                // A missing app_version or app_path element, or version text that is not a whole
                // number, throws here and the check counts as not connected; iVersion may already
                // have been overwritten when only app_path fails.
                iVersion = Convert.ToInt32(MyXmlDoc.DocumentElement["app_version"].InnerText);
                downloadpath = MyXmlDoc.DocumentElement["app_path"].InnerText;
            }
            catch
            {
                reader.Close();
                return false;
            }
            reader.Close();
            return true;

        }

        public static bool UpdateAvailable()
        {
            // Versions are plain integers: a server value of 5 against a running 4 gives true,
            // while an equal or lower value gives false.
            return (iVersion > Version.iVersion);
        }
    }
}
