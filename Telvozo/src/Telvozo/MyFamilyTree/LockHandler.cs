/*
 * Keeps the application to one running copy in two ways. The first is an exclusive read handle on
 * a marker file, held in s_fileStream. The second is a SingleInstance keyed by a SHA-256 name of
 * the same identifying string, held in _SingleInstance. Both static fields are shared by every
 * caller, so each acquiring method first releases what an earlier call left behind.
 * LeaveSingleProcessLocking and SchmidtClose undo them. When the kept instance raises
 * MessageReceived, FlagFall restores the main window on the UI thread.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.IO;

namespace Telvozo.MyFamilyTree
{
    internal static class LockHandler
    {
        /// <summary>
        /// Holds the exclusive file handle between EnterSingleProcessLocking and
        /// LeaveSingleProcessLocking; it is null while no lock is held.
        /// </summary>
        private static IDisposable s_fileStream;
        private static SingleInstance<string> _SingleInstance;
        internal static void EnterSingleProcessLocking(string soleness)
        {
            // A handle from an earlier call is released first, so repeated calls never keep two
            // handles open.
            var _fileStream = s_fileStream;
            if (_fileStream != null)
                _fileStream.Dispose();
            s_fileStream = null;
            // A missing file means no lock is taken, and s_fileStream stays null.
            if (!File.Exists(soleness))
                return;
            IOHelper.ForceSetNormal(soleness);
            IOHelper.NormalizeLastAccessDateTime(soleness);
            DateTime dt = DateTime.Now;
            while (true)
            {
                try
                {
                    // FileShare.None makes the open fail while any other handle is open on the
                    // file; any exception is caught and the open is retried at once, without a
                    // pause.
                    s_fileStream = new FileStream(soleness, FileMode.Open, FileAccess.Read, FileShare.None);
                    return;
                }
                catch
                {
                    // ３秒間ロックを取得できなければ、あきらめて続行
                    if ((DateTime.Now - dt).TotalSeconds > 3)
                    {
                        // On timeout s_fileStream is left null, and the caller runs without the
                        // file lock.
                        return;
                    }
                }
            }
        }

        internal static void LeaveSingleProcessLocking()
        {
            var _fileStream = s_fileStream;
            if (_fileStream != null)
                _fileStream.Dispose();
            s_fileStream = null;
        }

        /// <summary>单项实例锁</summary>
        /// <param name="soleness">当前的唯一性称呼</param>
        internal static bool SingleInstanceLock(string soleness)
        {
            SingleInstance<string> m_SingleInstance = new SingleInstance<string>();
            m_SingleInstance.MessageReceived += new EventHandler<PipeServerMessageReceivedEventArgs<string>>(FlagFall);
            // 生成服务器到客户端的管道名称
            string creator = GetSchmidtName(soleness);
            // 创建服务器到客户端的管道，创建成功后，说明是第一次实例化，否则是非第一次实例化
            if (!m_SingleInstance.CheckSignalOthersIfAny(creator, soleness))
            {
                // When the check fails the candidate is discarded, and any previously kept
                // instance stays in place.
                m_SingleInstance.Dispose();
                return false;
            }
            // Only after a successful check is the old instance unsubscribed and disposed, so
            // _SingleInstance never holds more than one registration.
            if (_SingleInstance != null)
            {
                _SingleInstance.MessageReceived -= new EventHandler<PipeServerMessageReceivedEventArgs<string>>(FlagFall);
                _SingleInstance.Dispose();
                _SingleInstance = null;
            }
            _SingleInstance = m_SingleInstance;
            return true;
        }

        /// <summary>客户端守护</summary>
        /// <param name="soleness">当前的唯一性称呼</param>
        internal static bool LongJohnSilver(string soleness)
        {
            SingleInstance<string> m_SingleInstance = new SingleInstance<string>();
            try
            {
                // 生成服务器到客户端的管道名称
                string creator = GetSchmidtName(soleness);
                // 创建服务器到客户端的管道，创建成功后，说明是第一次实例化，否则是非第一次实例化
                return !m_SingleInstance.CheckSignalOthersIfAny(creator, soleness);
            }
            finally
            {
                // The temporary instance is disposed on every path, so this check never keeps a
                // registration; the method returns true exactly when the check returns false.
                m_SingleInstance.Dispose();
            }
        }

        /// <summary>获取施密特唯一名称</summary>
        private static string GetSchmidtName(string any)
        {
            // Null and the empty string produce the same name.
            string soleness = any ?? string.Empty;
            // 基于 SHA256 哈希构建唯一名称
            using (SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider())
            {
                byte[] symmetry = sha256.ComputeHash(Encoding.UTF8.GetBytes(soleness));
                StringBuilder solenessExpression = new StringBuilder();
                for (int i = 0; i < symmetry.Length; i++)
                {
                    byte bbb = symmetry[i];
                    // Each byte is written in hex without padding, so 10 gives "A" and 255 gives
                    // "FF"; the 32 hash bytes yield a name of 32 to 64 characters.
                    solenessExpression.Append(bbb.ToString("X"));
                }
                // 返回生成的唯一名称
                return solenessExpression.ToString();
            }
        }
        /// <summary>施密特交际事件的阐扬</summary>
        static void FlagFall(object sender, PipeServerMessageReceivedEventArgs<string> e)
        {
            // 触发激活 MainWindow
            Application.Current?.Dispatcher.Invoke(new Action(() =>
            {
                // Application.Current is read again inside the delegate because the delegate runs
                // later, on the UI thread.
                Application application = Application.Current;
                if (application == null)
                    return;
                WindowExtensions.RestoreWindow(application.MainWindow);
            }));
        }
        /// <summary>施密特关上服务</summary>
        internal static void SchmidtClose()
        {
            if (_SingleInstance == null)
            {
                return;
            }
            // After this the field is null, so a second call returns early.
            _SingleInstance.MessageReceived -= new EventHandler<PipeServerMessageReceivedEventArgs<string>>(FlagFall);
            _SingleInstance.Dispose();
            _SingleInstance = null;
        }
    }
}
