/*
 * Collects error reports as encrypted submissions and either posts them to a crash-log endpoint or
 * keeps them in an encrypted log file for a later try. Submit turns each LogItem into XML,
 * encrypts it with a fresh random key, and encrypts that key with RSA before queuing it in the
 * shared static logs list. Send posts the in-memory and on-file submissions when a connection
 * exists and crash reporting is enabled, then clears both. Otherwise it falls back to Upload,
 * which merges memory into the file under a named mutex.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Net;
using System.Collections.Specialized;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.MyFamilyTree.Crypto;

namespace Telvozo.MyFamilyTree
{
    sealed partial class Logger
    {
        /// <summary>
        /// Used for every read and write of the log file, in both Upload and Send.
        /// </summary>
        const string
            Key = "LOG_ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Stays null until Instance is first read, which creates the single Logger.
        /// </summary>
        static object
            instance;

        /// <summary>
        /// Set once, from the app domain name with its extension swapped: "App.exe" becomes
        /// "App.log", resolved through FoldersManager.GetCopyTarget.
        /// </summary>
        static readonly object
            logFileName;

        /// <summary>
        /// Submissions queued since the last Save or Upload, shared by all static methods.
        /// </summary>
        static Logs
            logs;

        internal static Logger
            Instance => (Logger)(instance ?? (instance = new Logger()));

        static Logger()
        {
            logFileName = FoldersManager.GetCopyTarget(Path.ChangeExtension(AppDomain.CurrentDomain.FriendlyName, @".log"));
            logs = new Logs();
        }

        private Logger()
        {
            Initialize(this);
        }

        internal static void Initialize(object instance)
        {
        }

        static internal void Log(object exceptionDetails, bool isHandled = true)
        {
            var logItem = new LogItem();
            // The summary uses only the exception's type name, while the details format the whole
            // object; the cast throws for any non-Exception argument.
            logItem.ExceptionSummary = string.Format(CultureInfo.InvariantCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Error_AnExceptionOfTypeOccurredInMethod, ((Exception)exceptionDetails).GetType().Name);
            logItem.ExceptionDetails = string.Format(CultureInfo.InvariantCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Error_AnExceptionOfTypeOccurredInMethod, exceptionDetails);
            logItem.IsHandled = isHandled;
            Submit(logItem);
        }

        static internal void Log(string exceptionMessage)
        {
            // Plain messages carry only a summary and count as handled.
            Submit(new LogItem { ExceptionSummary = exceptionMessage, IsHandled = true });
        }

        /// <summary>
        /// Drops both pending stores: the in-memory list and the persisted file.
        /// </summary>
        static internal void Save()
        {
            // clear submissions list and delete log file
            logs.Submissions.Clear();
            IOHelper.DeleteFile((string)logFileName);
        }

        static internal void Upload()
        {
            // The named mutex serializes log-file access among holders of the same name.
            using (new MutexLock(nameof(Logger), -1))
            {
                // add new submissions to previous ones
                Logs logFile;
                using (var encryption = new ASEXmlEncryption<Logs>(Key))
                    logFile = encryption.Read((string)logFileName, null) ?? new Logs();
                logFile.Submissions.AddRange(logs.Submissions);
                // Deleting first means the file exists afterwards only if the write below
                // succeeds.
                IOHelper.DeleteFile((string)logFileName);

                // save log file with submissions
                if (logFile.Submissions.Any())
                    using (var encryption = new ASEXmlEncryption<Logs>(Key))
                        if (!encryption.Write(logFile, (string)logFileName))
                            // if saving failed, delete file again to prevent later retries
                            IOHelper.DeleteFile((string)logFileName);

                // clear log file submissions from memory
                logs.Submissions.Clear();
            }
        }

        static internal void Send()
        {
            // check if upload is possible and allowed
            if (InternetHelper.IsInternetConnected()
             && Settings.Default.Permissions_EnableCrashReporting)
            {
                // upload from memory
                foreach (var submission in logs.Submissions)
                    Send(submission);

                // upload from file
                using (new MutexLock(nameof(Logger), -1))
                using (var encryption = new ASEXmlEncryption<Logs>(Key))
                    foreach (var submission in (encryption.Read((string)logFileName, null) ?? new Logs()).Submissions)
                        Send(submission);
                // Runs after all posts whatever their result, since each post swallows its errors.
                Save();
            }
            else
                // keep submissions for a later retry
                Upload();
        }

        static void Send(object submission)
        {
            var arguments = new NameValueCollection();
            arguments["Data"] = ((LogSubmission)submission).Data;
            arguments["Key"] = ((LogSubmission)submission).Key;
            arguments["Version"] = ((LogSubmission)submission).Version;

            // try uploading
            try
            {
                // A failure is swallowed, so the loop goes on with the next submission.
                using (var wc = new WebClient())
                {
                    var response = wc.UploadValues("https://crashlog.example/submitError.php", @"POST", arguments);
                    var responseString = Encoding.UTF8.GetString(response);
                }
            }
            catch { }
        }

        static void Submit(object logItem)
        {
            // Hybrid scheme: the data is encrypted with this per-item key, and the key itself with
            // the RSA values.
            var cryptoKey = CryptoRandom.GetRandomNumbers(256);
            logs.Submissions.Add(new LogSubmission
            {
                Data = ASEStringEncryption.EncryptString(SerializerHelper.ToXml<LogItem>((LogItem)logItem), cryptoKey),
                Key = RSAEncryption.Encrypt(cryptoKey, RsaKeys.Key, RsaKeys.Modulus)
            });
            // Zeroes the key buffer once both encryptions have used it.
            Array.Clear(cryptoKey, 0, cryptoKey.Length);
        }
    }
}
