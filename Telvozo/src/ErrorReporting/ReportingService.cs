/*
 * Collects error reports, keeps them encrypted on disk while offline or while reporting is turned
 * off, and posts them as form data to a web endpoint. SubmitLog and QueueLogEntry build a LogItem,
 * encrypt it into a LogSubmission and add it to the in-memory PendingLogs list. SyncLogs merges
 * that list into the file at StoragePath. SendAllSubmissions posts both the in-memory and the
 * stored submissions, then clears them. The static lastException is shared with ShowErrorDialog
 * and DescribeException, which read it and, when shown, reset it to null. Screenshots travel as
 * JPEG bytes that are deflated and then Base64-encoded.
 */
using App.Security.Envelope;
using App.Security.Rsa;
using Telvozo.MyFamilyTree;
using ez;
using FileCaching;
using FileIo;
using pb;
using PhotoEffects;
using Random;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using tq;
using Localization3;
using Startup;
using XmlCacheStore;

namespace ErrorReporting
{
	internal sealed class ReportingService
	{
		private const string Password = "PASSWORD_PLACEHOLDER";

		private static object instance;
		private static readonly object StoragePath;
		private static readonly object PendingLogs;
		private static readonly object Client;
		private static Exception lastException;

		/// <summary>
		/// Runs once before first use. Bootstrapper initialization must come first, because the
		/// storage path and other values come from StringTable lookups. If the settings hold no
		/// SettingsId (null or whitespace), a fresh GUID string is assigned in memory.
		/// </summary>
		static ReportingService()
		{
			InitializeConfiguration();

			StoragePath = AppStorage.CombineWithLocalAppRoot(GetResourceString(281206));
			PendingLogs = new Logs();
			Client = new HttpClient();

			if (IsBlank(GetSettingsId(Telvozo.MyFamilyTree.Properties.Settings.Default)))
				SetSettingsId(GetSettings(), NewSettingsId().ToString());
		}

		private ReportingService()
		{
			Bootstrapper.EnsureInitialized();
		}

		/// <summary>
		/// Creates the instance lazily on first read, and its constructor also calls
		/// Bootstrapper.EnsureInitialized.
		/// </summary>
		internal static ReportingService Instance
		{
			get
			{
				while (instance == null) instance = new ReportingService();
				return (ReportingService)instance;
			}
		}

		internal static Exception GetLastException()
		{
			return lastException;
		}

		internal static void SetLastException(object exception)
		{
			lastException = (Exception)exception;
		}

		/// <summary>
		/// Chooses the dialog from the pending exception. NotAGedcomFileException gets the import
		/// "not a valid file" notice. No exception gets a plain error box with the given message.
		/// Any other exception opens the modal ErrorDialogWindow, which is disposed once closed.
		/// Every path ends by clearing the last exception, so a second call without a new
		/// SetLastException shows only the plain box.
		/// </summary>
		internal static void ShowErrorDialog(object message, string details = null)
		{
			Exception exception = (Exception)GetPendingException();

			if (exception is NotAGedcomFileException)
				ShowMessage(GetNotValidFileMessage(), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Import, MessageBoxButton.OK, MessageBoxImage.None);
			else if (exception == null)
				ShowMessage(message, GetErrorTitle(), MessageBoxButton.OK, MessageBoxImage.Hand);
			else
			{
				ErrorDialogWindow dialog = new ErrorDialogWindow((string)message, details, null, false, null);
				dialog.ShowDialog();

				DisposeDialog(dialog);
			}

			StoreException(null);
		}

		/// <summary>
		/// Returns a localized "type: description" line for known file problems and an empty string
		/// otherwise. Some paths also show the error dialog, which clears the last exception.
		/// </summary>
		internal static string DescribeException(object message)
		{
			string typeName = string.Empty, description = string.Empty;

			Exception exception = (Exception)GetPendingException();
			if (exception == null)
				return string.Empty;

			// File-access exception types are described by their own Message. If that message is
			// blank, description stays empty and the method returns an empty string without
			// showing anything.
			if (exception is UnauthorizedAccessException || exception is FileNotFoundException || exception is PathTooLongException || exception is DriveNotFoundException || exception is DirectoryNotFoundException)
			{
				object pending = GetPendingException();
				object text = pending == null ? null : GetExceptionMessage(pending);

				if (!IsBlank(text))
				{
					typeName = ((Exception)GetPendingException()).GetType().FullName;

					object current = GetPendingException();
					description = current == null ? null : ((Exception)current).Message;
				}
			}
			else
			{
				IOException ioException = exception as IOException;

				if (ioException != null)
				{
					typeName = ioException.GetType().FullName;

					// Only the low 16 bits of HResult are matched. For example, an HResult of
					// 0x80070020 masked with 65535 gives 32, which selects the resource 281278
					// text.
					int code = GetHResult(ioException) & 65535;

					switch (code)
					{
						case 21:
							description = (string)GetResourceString(281226);
							break;
						case 32:
							description = (string)GetResourceString(281278);
							break;
						case 39:
							description = (string)GetResourceString(281340);
							break;
						case 80:
							description = (string)GetResourceString(281378);
							break;
						case 83:
							description = (string)GetResourceString(281430);
							break;
						case 112:
							description = (string)GetResourceString(281496);
							break;
						case 362:
							description = (string)GetResourceString(281576);
							break;
						case 483:
							description = (string)GetResourceString(281848);
							break;
						case 1006:
							description = (string)GetResourceString(281658);
							break;
						default:
							// Unmatched codes show the error dialog and leave description empty,
							// so the method still returns an empty string.
							ShowErrorDialog(message, null);
							break;
					}
				}
				else
					ShowErrorDialog(message, null);
			}

			// The format resource takes two arguments, the exception type's full name and the
			// description, formatted with the invariant culture.
			if (!IsBlank(description))
				return string.Format((IFormatProvider)GetInvariantCulture(), (string)GetResourceString(281964), typeName, description);
			else
				return string.Empty;
		}

		/// <summary>
		/// Records the exception as the last one, then encrypts the report and queues it in memory
		/// only. Nothing reaches disk or the network until SyncLogs or SendAllSubmissions runs.
		/// </summary>
		internal static void SubmitLog(object exception, bool isHandled = true, string screenshot = null, string contactName = null, string contactEmail = null, string message = null)
		{
			SetLastException(exception);

			LogSubmission submission = (LogSubmission)ToSubmission(BuildLogItem(exception, isHandled, screenshot, contactName, contactEmail, message));
			((Logs)PendingLogs).Submissions.Add(submission);
		}

		/// <summary>
		/// Queues a plain text entry as a handled report that carries only a summary and no
		/// details, screenshot or contact data.
		/// </summary>
		internal static void QueueLogEntry(object text)
		{
			LogSubmission submission = (LogSubmission)ToSubmission(new LogItem
			{
				ExceptionSummary = AsText(text),
				IsHandled = true
			});

			((Logs)PendingLogs).Submissions.Add(submission);
		}

		/// <summary>
		/// Details use the exception's full formatted text, while the summary formats just the
		/// short type Name with the same culture and format string. The exception must be a
		/// non-null Exception, because the cast and GetType run unconditionally.
		/// </summary>
		internal static LogItem CreateLogItem(object exception, bool isHandled, object screenshot, object contactName, object contactEmail, object message)
		{
			LogItem item = new LogItem { ExceptionDetails = AsText(string.Format((IFormatProvider)GetCulture(GetResourceString(55532)), (string)GetResourceString(56196), exception)) };
			SetExceptionSummary(item, AsText(FormatText(CultureInfo.GetCultureInfo(StringTable.GetString(55532)), GetResourceString(56196), GetTypeName(((Exception)exception).GetType()))));

			SetMessage(item, message);
			SetScreenshot(item, screenshot);
			SetContactName(item, contactName);
			item.UserContactEmail = (string)contactEmail;
			SetIsHandled(item, isHandled);

			return item;
		}

		/// <summary>
		/// Empties the in-memory queue and deletes the stored file, so both sources are cleared
		/// together.
		/// </summary>
		internal static void ClearSubmissions()
		{
			((Logs)PendingLogs).Submissions.Clear();
			FileHelpers.DeleteFileIfNotBlank(StoragePath);
		}

		/// <summary>
		/// Merges the stored file with the in-memory queue while a busy indicator is shown. The
		/// file is deleted after loading and rewritten only when the merged list is non-empty. If
		/// Save reports failure, any partial file is deleted again. The in-memory queue is always
		/// emptied at the end, so queued entries survive only in the file.
		/// </summary>
		internal static void SyncLogs()
		{
			using (new BusyScope((string)GetResourceString(281994), BusyScope.BusyScopeMode.Indeterminate, -1))
			{
				Logs logs;

				using (var cache = new SecureXmlCache<Logs>(StringTable.GetString(282004)))
					logs = cache.Load((string)StoragePath) ?? new Logs();

				logs.Submissions.AddRange(((Logs)PendingLogs).Submissions);
				ReleaseKey(StoragePath);

				if (logs.Submissions.Any())
				{
					using (var cache = new SecureXmlCache<Logs>((string)GetResourceString(282004)))
					{
						if (!cache.Save(logs, (string)StoragePath))
							ReleaseKey(StoragePath);
					}
				}

				ClearList(((Logs)PendingLogs).Submissions);
			}
		}

		/// <summary>
		/// Sends the given item immediately when online and reporting is enabled. Otherwise it only
		/// flushes the existing in-memory queue to disk.
		/// </summary>
		internal static void ProcessPendingSubmissions(object item)
		{
			if (InternetHelper.IsInternetConnected() && IsProblemReportingEnabled(GetSettings()))
				PostSubmission(ToSubmission(item));
			else
				SyncLogs();
		}

		/// <summary>
		/// Posts every in-memory submission, then every stored one, then deletes both.
		/// PostSubmission swallows failures, so the clearing happens whether or not each post
		/// succeeded. When offline or disabled, the queue is merged to disk instead.
		/// </summary>
		internal static void SendAllSubmissions()
		{
			if (IsFeatureEnabled() && IsProblemReportingEnabled(GetSettings()))
			{
				foreach (var submission in ((Logs)PendingLogs).Submissions)
					RunPostSubmission(submission);

				using (new BusyScope((string)GetResourceString(281994), BusyScope.BusyScopeMode.Indeterminate, -1))
				{
					using (var cache = new SecureXmlCache<Logs>(StringTable.GetString(282004)))
					{
						Logs stored = cache.Load((string)StoragePath) ?? new Logs();

						foreach (var submission in stored.Submissions)
							RunPostSubmission(submission);
					}
				}

				RunClearSubmissions();
			}
			else
				RunLogSync();
		}

		/// <summary>
		/// Sends the encrypted data, the encrypted key and the version as URL-encoded form fields.
		/// The POST blocks until it completes, the response is disposed unread, and any exception
		/// is discarded.
		/// </summary>
		private static void PostSubmission(object submission)
		{
			var fields = new Dictionary<string, string>
			{
				[(string)GetResourceString(29156)] = (string)GetSubmissionData(submission),
				[StringTable.GetString(153394)] = (string)GetSubmissionKey(submission),
				[(string)GetResourceString(282134)] = (string)GetSubmissionVersion(submission)
			};

			try
			{
				using (var content = new FormUrlEncodedContent(fields))
					((HttpClient)Client).PostAsync(new Uri((string)GetResourceString(282152)), content).GetAwaiter().GetResult().Dispose();
			}
			catch { }
		}

		/// <summary>
		/// Encrypts the serialized item with a fresh random key, then stores that key encrypted
		/// with RSA under the public key from resource 282248. Only holders of the matching private
		/// key can recover the payload. Version is not set here.
		/// </summary>
		private static LogSubmission EncryptLogItem(object item)
		{
			byte[] key = RandomBytes.GenerateBytes(256);

			var submission = new LogSubmission();
			submission.Data = PayloadEncryptor.EncryptPayload(ConfigReader.Serialize<LogItem>((LogItem)item), key, default(int?));
			submission.Key = (string)LookupValue(key, GetResourceString(282248), StringTable.GetString(13314));

			// The raw key buffer goes back through BufferPool once both encryptions have used it.
			if (key != null)
				ReleaseBuffer(key);

			return submission;
		}

		internal static string AsText(object text)
		{
			return (string)text;
		}

		/// <summary>
		/// Renders the main window's first visual child and returns it as a deflated,
		/// Base64-encoded JPEG, or null if any step throws.
		/// </summary>
		internal static string CaptureScreenshot()
		{
			string msg = null;
			
			try
			{
				var window = GetMainWindow(Application.Current);
				var element = GetVisualChild(window, 0) as FrameworkElement;
					
				var dpi = VisualTreeHelper.GetDpi(element);
					
				// Pixel size is the layout size times the DPI scale. For example, an ActualWidth
				// of 800 at DpiScaleX 1.5 gives a 1200-pixel-wide bitmap.
				var bitmap = new RenderTargetBitmap((int)(element.ActualWidth * dpi.DpiScaleX), (int)(element.ActualHeight * dpi.DpiScaleY), dpi.PixelsPerInchX, dpi.PixelsPerInchY, GetPixelFormat());
					
				RenderVisual(bitmap, element);
					
				using (var memoryStream = new MemoryStream())
				{
					// The rendered bitmap is copied into a WriteableBitmap so
					// PhotoEditor.SoftenBitmap can act on it before JPEG encoding.
					var writableBitmap = new WriteableBitmap(bitmap);

					ReleaseBitmap(writableBitmap);

					var jpegEncoder = new JpegBitmapEncoder();

					jpegEncoder.Frames.Add((BitmapFrame)CreateBitmapFrame(writableBitmap));
					jpegEncoder.Save(memoryStream);
					memoryStream.Flush();

					// The stream is rewound before reading, because saving left the position at
					// the end.
					memoryStream.Position = 0;
				
					var shot = new byte[memoryStream.Length];
					memoryStream.Read(shot, 0, (int)GetStreamLength(memoryStream));

					msg = Convert.ToBase64String((byte[])CompressPayload(shot));
				}
			}
			catch { msg = null; }

			return msg;
		}

		/// <summary>
		/// Reverses CaptureScreenshot: Base64 decoding, then inflating, then image decoding. Null
		/// or whitespace input returns null.
		/// </summary>
		internal static ImageSource DecodeScreenshot(object data)
		{
			if (!string.IsNullOrWhiteSpace((string)data))
			{
				var image = new BitmapImage();
				var stream = new MemoryStream((byte[])(DecompressPayload(DecodeBase64(data))));

				BeginImageInit(image);

				// OnLoad makes EndInit read the whole stream, which lets the stream be disposed
				// right after. Freeze then makes the image usable from other threads.
				SetCacheOption(image, BitmapCacheOption.OnLoad);
				SetStreamSource(image, stream);
				EndImageInit(image);
				image.Freeze();

				stream.Dispose();
				return image;
			}
			else
				return null;
		}
		
		/// <summary>
		/// The DeflateStream is disposed before ToArray so its final compressed block is flushed
		/// into the output. MemoryStream.ToArray still works on the closed stream.
		/// </summary>
		private static byte[] Compress(object data)
		{
			var output = new MemoryStream();

			using (var deflate = new DeflateStream(output, CompressionMode.Compress))
				WriteBytes(deflate, data, 0, ((Array)data).Length);

			return (byte[])ToByteArray(output);
		}

		/// <summary>
		/// Inflates the whole deflate buffer into a new array. The output stream is read before its
		/// using block disposes it.
		/// </summary>
		private static byte[] Decompress(object data)
		{
			byte[] result;
			using (var input = new MemoryStream((byte[])((Array)data)))
			{
				using (var output = new MemoryStream())
				{
					using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
						CopyStream(deflate, output);
					
					result = (byte[])ToByteArray(output);
				}
			}

			return result;
		}

		internal static void InitializeConfiguration()
		{
			Bootstrapper.EnsureInitialized();
		}

		internal static object GetResourceString(int id)
		{
			return StringTable.GetString(id);
		}

		internal static object GetSettingsId(object settings)
		{
			return ((global::Telvozo.MyFamilyTree.Properties.Settings)settings).SettingsId;
		}

		/// <summary>
		/// Treats null, empty and whitespace-only strings as blank.
		/// </summary>
		internal static bool IsBlank(object text)
		{
			return string.IsNullOrWhiteSpace((string)text);
		}

		internal static object GetSettings()
		{
			return global::Telvozo.MyFamilyTree.Properties.Settings.Default;
		}

		internal static System.Guid NewSettingsId()
		{
			return System.Guid.NewGuid();
		}

		internal static void SetSettingsId(object settings, object id)
		{
			((global::Telvozo.MyFamilyTree.Properties.Settings)settings).SettingsId = (string)id;
		}

		internal static object GetPendingException()
		{
			return GetLastException();
		}

		internal static object GetNotValidFileMessage()
		{
			return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomNotAValidGedcomFile;
		}

		internal static System.Windows.MessageBoxResult ShowMessage(object text, object caption, MessageBoxButton button, MessageBoxImage icon)
		{
			return MessageBox.WPFMessageBox.Show((string)text, (string)caption, button, icon);
		}

		internal static object GetErrorTitle()
		{
			return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Error;
		}

		internal static void DisposeDialog(object dialog)
		{
			((global::Telvozo.MyFamilyTree.DPIWindow)dialog).Dispose();
		}

		internal static void StoreException(object exception)
		{
			SetLastException(exception);
		}

		internal static object GetExceptionMessage(object exception)
		{
			return ((Exception)exception).Message;
		}

		internal static int GetHResult(object exception)
		{
			return ((Exception)exception).HResult;
		}

		internal static object GetInvariantCulture()
		{
			return CultureInfo.InvariantCulture;
		}

		internal static object BuildLogItem(object exception, bool isHandled, object screenshot, object contactName, object contactEmail, object message)
		{
			return CreateLogItem(exception, isHandled, screenshot, contactName, contactEmail, message);
		}

		internal static object ToSubmission(object item)
		{
			return EncryptLogItem(item);
		}

		internal static object ToSummaryText(object text)
		{
			return AsText(text);
		}

		internal static void SetExceptionSummary(object item, object summary)
		{
			((global::Telvozo.MyFamilyTree.LogItem)item).ExceptionSummary = (string)summary;
		}

		internal static void SetIsHandled(object item, bool value)
		{
			((global::Telvozo.MyFamilyTree.LogItem)item).IsHandled = value;
		}

		internal static object GetCulture(object name)
		{
			return CultureInfo.GetCultureInfo((string)name);
		}

		internal static object GetTypeName(object member)
		{
			return ((MemberInfo)member).Name;
		}

		internal static object FormatText(object provider, object format, object argument)
		{
			return string.Format((IFormatProvider)provider, (string)format, argument);
		}

		internal static void SetMessage(object item, object message)
		{
			((global::Telvozo.MyFamilyTree.LogItem)item).Message = (string)message;
		}

		internal static void SetScreenshot(object item, object screenshot)
		{
			((global::Telvozo.MyFamilyTree.LogItem)item).ApplicationScreenshot = (string)screenshot;
		}

		internal static void SetContactName(object item, object name)
		{
			((global::Telvozo.MyFamilyTree.LogItem)item).UserContactName = (string)name;
		}

		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Deletes the file at the given path through FileHelpers. SyncLogs uses it to drop the
		/// stored log file.
		/// </summary>
		internal static void ReleaseKey(object path)
		{
			FileHelpers.DeleteFileIfNotBlank(path);
		}

		internal static void ClearList(object list)
		{
			((List<global::Telvozo.MyFamilyTree.LogSubmission>)list).Clear();
		}

		internal static bool IsProblemReportingEnabled(object settings)
		{
			return ((global::Telvozo.MyFamilyTree.Properties.Settings)settings).Permissions_EnableProblemReporting;
		}

		/// <summary>
		/// Reports only internet connectivity, with no other feature switch checked.
		/// </summary>
		internal static bool IsFeatureEnabled()
		{
			return InternetHelper.IsInternetConnected();
		}

		internal static void RunLogSync()
		{
			SyncLogs();
		}

		internal static void RunPostSubmission(object submission)
		{
			PostSubmission(submission);
		}

		internal static void RunClearSubmissions()
		{
			ClearSubmissions();
		}

		internal static object GetSubmissionData(object submission)
		{
			return ((global::Telvozo.MyFamilyTree.LogSubmission)submission).Data;
		}

		internal static object GetSubmissionKey(object submission)
		{
			return ((global::Telvozo.MyFamilyTree.LogSubmission)submission).Key;
		}

		internal static object GetSubmissionVersion(object submission)
		{
			return ((global::Telvozo.MyFamilyTree.LogSubmission)submission).Version;
		}

		/// <summary>
		/// RSA-encrypts the given bytes with the given public key and mode string, and returns the
		/// result as a string.
		/// </summary>
		internal static object LookupValue(object data, object publicKey, object mode)
		{
			return RsaCodec.EncryptWithRsa((byte[])data, (string)publicKey, (string)mode);
		}

		internal static void ReleaseBuffer(object buffer)
		{
			BufferPool.Release(buffer);
		}

		internal static object GetMainWindow(object application)
		{
			return ((Application)application).MainWindow;
		}

		internal static object GetVisualChild(object parent, int index)
		{
			return VisualTreeHelper.GetChild((System.Windows.DependencyObject)parent, index);
		}

		internal static double GetActualHeight(object element)
		{
			return ((FrameworkElement)element).ActualHeight;
		}

		internal static System.Windows.Media.PixelFormat GetPixelFormat()
		{
			return System.Windows.Media.PixelFormats.Pbgra32;
		}

		internal static void RenderVisual(object bitmap, object visual)
		{
			((RenderTargetBitmap)bitmap).Render((System.Windows.Media.Visual)visual);
		}

		/// <summary>
		/// Passes the bitmap to PhotoEditor.SoftenBitmap.
		/// </summary>
		internal static void ReleaseBitmap(object bitmap)
		{
			PhotoEditor.SoftenBitmap(bitmap);
		}

		internal static object CreateBitmapFrame(object source)
		{
			return BitmapFrame.Create((BitmapSource)source);
		}

		internal static long GetStreamLength(object stream)
		{
			return ((Stream)stream).Length;
		}

		internal static object CompressPayload(object data)
		{
			return Compress(data);
		}

		internal static object DecodeBase64(object text)
		{
			return Convert.FromBase64String((string)text);
		}

		internal static object DecompressPayload(object data)
		{
			return Decompress(data);
		}

		internal static void BeginImageInit(object image)
		{
			((BitmapImage)image).BeginInit();
		}

		internal static void SetCacheOption(object image, System.Windows.Media.Imaging.BitmapCacheOption option)
		{
			((BitmapImage)image).CacheOption = option;
		}

		internal static void SetStreamSource(object image, object stream)
		{
			((BitmapImage)image).StreamSource = (Stream)stream;
		}

		internal static void EndImageInit(object image)
		{
			((BitmapImage)image).EndInit();
		}

		internal static void WriteBytes(object stream, object buffer, int offset, int count)
		{
			((Stream)stream).Write((byte[])buffer, offset, count);
		}

		internal static object ToByteArray(object stream)
		{
			return ((MemoryStream)stream).ToArray();
		}

		internal static void CopyStream(object source, object destination)
		{
			((Stream)source).CopyTo((Stream)destination);
		}
	}
}
