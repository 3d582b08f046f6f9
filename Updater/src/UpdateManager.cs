/*
 * Runs one update session on top of Updater: it checks that the server is reachable, posts the
 * caller's UpdateData and acts on the InstallerData reply. When an update is offered and the user
 * agrees, it downloads the installer and compares its MD5 with the one the server sends. On a
 * match it starts the installer and kills the current process. Only an MD5 mismatch loops back for
 * another attempt; every other outcome logs, may show a message and returns. User-facing text is
 * looked up by key through getWords.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

using NLog;

using Updater.Data;
using Updater.Utilities;

namespace Updater
{
    public class UpdateManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly UpdaterConfig _updaterConfig;

        private readonly Updater _updater;

        /// <summary>
        /// Counts MD5 mismatches. It is only set in the constructor and incremented in Update, so
        /// it carries over between Update calls on the same instance.
        /// </summary>
        private int _retryNumber;

        public UpdateManager(UpdaterConfig updaterConfig)
        {
            _updaterConfig = updaterConfig;
            _updater = new Updater(updaterConfig);
            _retryNumber = 0;
        }

        /// <summary>
        /// Method that manages program's update process: it talks to the server about eventual updates and if there's any, it downloads and install it
        /// </summary>
        /// <param name="updateData">object containing all data about the software requesting the update process to start</param>
        /// <param name="needResponse">flag that authorizes all possible events in the update process to issue a warning to the user about, for instance, eventual errors. Set to false by default</param>
        public void Update(UpdateData updateData, bool needResponse = false)
        {
            #region Retry Cycle

            // With RetryMax 3, three mismatches give counts 1, 2 and 3, and the third is stopped
            // by the limit check below, so at most RetryMax downloads happen per instance.
            while (_retryNumber < _updaterConfig.RetryMax)
            {
                Logger.Info("=================================Start session: logging \"Updater\"=================================");

                // needResponse only decides whether the connection, reply, authentication and
                // up-to-date outcomes show a message; the download, MD5, retry-limit and launch
                // failures always show one.
                if (!_updater.CheckServerConnection())
                {
                    NoServerConnection(needResponse);
                    return;
                }

                InstallerData response = _updater.AskForUpdates(updateData); //send update request to server

                if (response == null)
                {
                    NoResponseFromServer(needResponse);
                    return;
                }

                // Runs before the Enabled check, so an old file at the temp path the coming
                // download will use is removed even when authentication fails. After an MD5
                // mismatch, this also removes the rejected download on the next pass.
                DeletePreviousInstaller(response);

                if (!response.Enabled)
                {
                    AuthenticationFailed(updateData, needResponse);
                    return;
                }

                if (!response.Updatable)
                {
                    SoftwareIsUpToDate(needResponse);
                    return;
                }

                Logger.Info("Software update available");

                // The user is asked only while the counter is zero; later passes already got
                // consent through the retry prompt.
                if (_retryNumber == 0 && !UserAcceptsSoftwareUpdate()) //ask user to confirm the update process
                {
                    // Tells the server the installer is not wanted, as also happens when the
                    // download is cancelled or fails.
                    _updater.DiscardInstaller();
                    Logger.Info("Software update refused by user");
                    return;
                }

                string pathFile = _updater.AskForInstaller(response, out bool isCancelled);

                // A cancel returns quietly; an empty path without a cancel means the download
                // failed and gets a message.
                if (isCancelled || string.IsNullOrEmpty(pathFile))
                {
                    _updater.DiscardInstaller();

                    if (!isCancelled)
                    {
                        UpdateDownloadFailed();
                    }

                    return;
                }

                string hash = _updater.AskForMD5();

                if (string.IsNullOrEmpty(hash)) //Check the MD5
                {
                    // Without a hash the file cannot be verified, so the download is removed
                    // before giving up.
                    File.Delete(pathFile);
                    HashNotReceivedFromServer();
                    return;
                }

                string md5ServerFile = GetMd5HashOfFile(pathFile);

                // string.Equals is ordinal, so the server reply must be exactly the lowercase,
                // dash-free hex that GetMd5HashOfFile produces, with no extra whitespace.
                if (hash.Equals(md5ServerFile))
                {
                    Logger.Info("MD5 hash check successful");
                    LaunchInstallerAndExit(pathFile);
                    return;
                }

                Logger.Debug("MD5 hash check failed");

                _retryNumber += 1;

                // Checked before asking the user, so the last mismatch ends with the limit message
                // instead of a retry prompt.
                if (_retryNumber >= _updaterConfig.RetryMax)
                {
                    MaximumNumberOfRetryAttemptsReached();
                    return;
                }

                if (!UserWantsToRetryUpdateProcess())
                {
                    Logger.Info("Update process interrupted by user after error");
                    return;
                }
                Logger.Debug("Restarting update process");
            }
            #endregion
        }

        #region Helper Methods

        private static void AuthenticationFailed(UpdateData updateData, bool needResponse)
        {
            Logger.Debug("Update failed: cannot authenticate from server. ID: {0}", updateData.Id);
            if (needResponse) ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1162") + ": " + Helper.Helper.getWords("1158"), Helper.Helper.getWords("1151"));
        }

        /// <summary>
        /// Uses the same path as Updater.AskForInstaller: the temp folder plus the server's file
        /// name.
        /// </summary>
        private static void DeletePreviousInstaller(InstallerData response)
        {
            string pathFile = Path.GetTempPath() + response.File;
            if (File.Exists(pathFile)) File.Delete(pathFile);    //Delete the previous setup if it exists
        }

        private static ProcessStartInfo GetInstallationProcessStartInfo(string pathFile)
        {
            // With UseShellExecute set to false, the file is started directly as an executable,
            // with " /S" as its argument.
            return new ProcessStartInfo
            {
                Arguments = " /S",
                FileName = pathFile,
                UseShellExecute = false
            };
        }

        /// <summary>
        /// Get MD5 of a file
        /// </summary>
        /// <param name="pathFile">path of file</param>
        /// <returns>string containing file's md5</returns>
        private static string GetMd5HashOfFile(string pathFile)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(pathFile))
                {
                    // BitConverter gives hex pairs such as AB-CD; removing the dashes and
                    // lowercasing yields 32 lowercase hex characters.
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
                }
            }
        }

        private static void HashNotReceivedFromServer()
        {
            Logger.Debug("Update failed: cannot receive MD5 from server");
            ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1162") + ": " + Helper.Helper.getWords("1164"), Helper.Helper.getWords("1151"));
        }

        private static void LaunchInstallerAndExit(string pathFile)
        {
            try
            {
                ProcessStartInfo processInfo = GetInstallationProcessStartInfo(pathFile);
                Logger.Info("Launch installer and exit");
                Process.Start(processInfo);
                // Ends this process right after starting the installer, without a normal shutdown;
                // if Process.Start fails, this line is skipped and the catch runs.
                Process.GetCurrentProcess().Kill();
            }
            catch (Exception e)
            {
                UpdateInstallationError(e);
            }
        }

        private void MaximumNumberOfRetryAttemptsReached()
        {
            Logger.Debug("Maximum number of retry attempts reached: {0}", _updaterConfig.RetryMax);
            // Always shown, whatever needResponse is, with the configured limit in the text.
            ApplicationUtility.ShowMessageBox($"{Helper.Helper.getWords("1171")}. {Helper.Helper.getWords("1169")}: {_updaterConfig.RetryMax}", Helper.Helper.getWords("1162"));
        }

        private static void NoResponseFromServer(bool needResponse)
        {
            Logger.Debug("Update failed: cannot receive data from server");
            if (needResponse) ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1154") + ": " + Helper.Helper.getWords("1155"), Helper.Helper.getWords("1151"));
        }

        private static void NoServerConnection(bool needResponse)
        {
            Logger.Debug("No internet connection: closing...");
            if (needResponse) ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1154") + ": " + Helper.Helper.getWords("1156"), Helper.Helper.getWords("1157"));
        }

        private static void SoftwareIsUpToDate(bool needResponse)
        {
            Logger.Info("The program is up to date");
            if (needResponse) ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1160"), Helper.Helper.getWords("1159"));
        }

        private static void UpdateDownloadFailed()
        {
            Logger.Debug("Update failed: cannot download installer from server");
            ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1162") + ": " + Helper.Helper.getWords("1163"), Helper.Helper.getWords("1151"));
        }

        private static void UpdateInstallationError(Exception e)
        {
            Logger.Debug("Failed to start installer: {0}", e.Message);
            ApplicationUtility.ShowMessageBox(Helper.Helper.getWords("1168") + ": " + e.Message, Helper.Helper.getWords("1167"));
        }

        private static bool UserAcceptsSoftwareUpdate()
        {
            return ApplicationUtility.ShowYesNoMessageBox(Helper.Helper.getWords("1161"), Helper.Helper.getWords("1171"));
        }

        private static bool UserWantsToRetryUpdateProcess()
        {
            return ApplicationUtility.ShowYesNoMessageBox(Helper.Helper.getWords("1166"), Helper.Helper.getWords("1151"));
        }

        #endregion
    }
}
