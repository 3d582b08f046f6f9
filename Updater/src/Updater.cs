/*
 * Handles the HTTP side of the update session. Every request except the connectivity check goes
 * through the one CookieContainer created here. Cookies the server sets when answering the update
 * request are therefore sent back with the MD5, installer and discard requests, which
 * UpdateManager makes after AskForUpdates. Public methods log failures and return null, an empty
 * string or false instead of throwing, and UpdateManager branches on those values.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

using NLog;

using Newtonsoft.Json;

using Updater.Data;
using Updater.Extensions;
using Updater.Ui;
using Updater.Utilities;

namespace Updater
{
    public class Updater
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly CookieContainer _cookie;

        private readonly UpdaterConfig _updaterConfig;

        public Updater(UpdaterConfig updaterConfig)
        {
            _cookie = new CookieContainer();
            _updaterConfig = updaterConfig;
        }

        /// <summary>
        /// Method that send a request toward the update server to get the MD5 of current available version
        /// </summary>
        /// <returns>string containing file's md5 </returns>
        public string AskForMD5()
        {
            try
            {
                Logger.Info("Asking for MD5...");
                var webClient = new CookieAwareWebClient(_cookie);
                // Returns the body unchanged; UpdateManager compares it directly with the local
                // hash.
                return webClient.DownloadString(_updaterConfig.ServerUrl + _updaterConfig.RequireMD5) ?? throw new Exception("no reply from server");
            }
            catch (Exception e)
            {
                Logger.Debug("Error while asking for installer's MD5 hash: {0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Method that issue the request of downloading the current installer from server
        /// </summary>
        /// <param name="data">data set at AskForUpdates output</param>
        /// <param name="isCancelled">set to true if the user cancelled the download</param>
        /// <returns>string containing target path of installer at the end of the download process</returns>
        public string AskForInstaller(InstallerData data, out bool isCancelled)
        {
            try
            {
                using (var webClient = new CookieAwareWebClient(_cookie))
                {
                    Logger.Info("Downloading installer...");

                    // Shared by the three handlers below; once the Cancel button sets it, progress
                    // and completion events are ignored.
                    bool cancelled = false;
                    // The same path that DeletePreviousInstaller in UpdateManager clears before
                    // each attempt.
                    string pathFile = Path.GetTempPath() + data.File;
                    var downloadForm = new UpdaterProgress();

                    downloadForm.AddCancelButtonClickHandler((sender, e) =>
                    {
                        webClient.CancelAsync();
                        Logger.Debug("Installer download cancelled");
                        cancelled = true;
                        downloadForm.CloseForm();
                        return;
                    });

                    webClient.DownloadProgressChanged += (s, e) =>
                    {
                        if (cancelled) return;
                        downloadForm.SetProgressBarValue(e.ProgressPercentage);
                        return;
                    };

                    // Also fires on a download error, closing the form so that the file check
                    // below decides the outcome.
                    webClient.DownloadFileCompleted += (s, e) =>
                    {
                        if (cancelled) return;
                        Logger.Debug("Installer download complete");
                        downloadForm.CloseForm();
                        return;
                    };

                    // DownloadFileAsync only starts the transfer, so the dispatcher call returns
                    // quickly. ShowDialog then blocks here until completion or Cancel closes the
                    // form.
                    ApplicationUtility.ExecuteBackgroundAction(() => webClient.DownloadFileAsync(new Uri(_updaterConfig.ServerUrl + _updaterConfig.RequireInstaller), pathFile));
                    downloadForm.ShowDialog();

                    // isCancelled is an out parameter, so it is set on every path, including the
                    // catch.
                    isCancelled = cancelled;
                    if (cancelled) return string.Empty;

                    // A missing or zero-length file counts as a failure: the throw lands in the
                    // catch, and the caller gets an empty path with isCancelled false.
                    if (!File.Exists(pathFile) || new FileInfo(pathFile).Length <= 0)
                    {
                        throw new Exception("downloaded file missing or empty");
                    }
                    return pathFile;
                }
            }
            catch (Exception e)
            {
                Logger.Debug("Error while downloading installer: {0}", e.Message);
                isCancelled = false;
                return string.Empty;
            }
        }

        /// <summary>
        /// Method that send request to the update server
        /// </summary>
        /// <param name="data">It's an UpdateData object containing identification data and current version of installed software</param>
        /// <returns>An InstallerData object containing eventual update's info, returns null if there's no request and no update manager's activity is required</returns>
        public InstallerData AskForUpdates(UpdateData data)
        {
            try
            {
                Logger.Debug("Serializing UpdateData object as JSON...");
                // Produces indented JSON keyed by the JsonProperty names on UpdateData.
                var filesToSerialize = JsonConvert.SerializeObject(data, Formatting.Indented) ?? throw new Exception("UpdateData object serialization failed");

                Logger.Info("Asking server for eventual updates...");
                var json = HandleAskForUpdatesRequest(filesToSerialize, _updaterConfig.ServerUrl + _updaterConfig.RequireUpdate);

                if (json == null) throw new Exception("no reply from server");

                Logger.Debug("Deserializing InstallerData json...");
                // A reply of the JSON literal null deserializes to null and is treated as a
                // failure like any other.
                return JsonConvert.DeserializeObject<InstallerData>(json) ?? throw new Exception("InstallerData object deserialization failed");
            }
            catch (Exception e)
            {
                Logger.Debug("Error while asking server for updates: {0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Method that uploads signal to the server about current installer discard.
        /// </summary>
        public void DiscardInstaller()
        {
            try
            {
                Logger.Info("Discarding installer and closing server session..");
                var webClient = new CookieAwareWebClient(_cookie);
                // Returns once the upload has started; the catch covers only errors raised while
                // starting it, not the later transfer.
                webClient.UploadStringAsync(new Uri(_updaterConfig.ServerUrl + _updaterConfig.DeleteInstaller), "discard");
            }
            catch (Exception e)
            {
                Logger.Debug("Error while discarding installer and closing server session: {0}", e.Message);
            }
        }

        /// <summary>
        /// Treats the server as reachable if a read stream to ServerUrl can be opened. WebClient
        /// throws on DNS, connection or HTTP error statuses, and every exception maps to false. It
        /// uses a plain WebClient, so no cookies are sent.
        /// </summary>
        public bool CheckServerConnection()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (client.OpenRead(_updaterConfig.ServerUrl))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        private string HandleAskForUpdatesRequest(string data, string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.CookieContainer = _cookie;

                request.KeepAlive = true;
                // StreamWriter's default encoding is UTF-8, which matches the charset declared
                // here.
                request.ContentType = "application/json; charset=utf-8";
                request.Accept = "application/json";
                request.Method = "POST";

                // The request body must be written and its stream closed before GetResponse sends
                // the request.
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(data);
                    writer.Flush();
                    writer.Close();
                }

                // A non-success HTTP status makes GetResponse throw WebException, so the caller
                // sees null.
                using (var reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Logger.Debug("Error while handling AskForUpdates request to server: {0}", e.Message);
                return null;
            }
        }
    }
}
