/*
 * Builds shared cursor objects once, in static field initializers, from application resources.
 * LoadCursor copies a resource stream into a file under cache storage, builds a Cursor from that
 * file, and removes the file afterwards in a finally block. A missing resource or any exception
 * gives the system arrow cursor instead.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;

namespace App.Cursors
{
    internal abstract class CursorCache
    {
        /// <summary>
        /// Passing false turns off DPI scaling for this cursor; the other cursors use the default
        /// of true.
        /// </summary>
        private static readonly Cursor scrollAllCursor = LoadCursor(Localization3.StringTable.cwao(76094), false);
        private static readonly Cursor panCursor = LoadCursor(Localization3.StringTable.cwao(76177));
        private static readonly Cursor zoomCursor = LoadCursor(Localization3.StringTable.cwao(76219));
        private static readonly Cursor selectCursor;

        public static Cursor ScrollAll => scrollAllCursor;

        public static Cursor PanCursor()
        {
            return panCursor;
        }

        public static Cursor ZoomCursor()
        {
            return zoomCursor;
        }

        public static Cursor SelectCursor()
        {
            return selectCursor;
        }

        private static Cursor LoadCursor(object resourceName, bool scaleWithDpi = true)
        {
            string text = FileCaching.AppStorage.ResolveCacheEntryPath(Localization3.StringTable.cwao(76094), true);
            try
            {
                StreamResourceInfo streamResourceInfo = Application.GetResourceStream(new Uri(string.Format(CultureInfo.InvariantCulture, Localization3.StringTable.cwao(76118), resourceName)));
                if (streamResourceInfo != null)
                {
                    // CreateNew throws if the file already exists; the empty catch swallows that,
                    // so the arrow cursor is returned.
                    using (FileStream destination = new FileStream(text, FileMode.CreateNew))
                    {
                        streamResourceInfo.Stream.CopyTo(destination);
                        streamResourceInfo.Stream.Dispose();
                    }

                    return new Cursor(text, scaleWithDpi);
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on success and on failure, so the file is removed after the Cursor has been
                // constructed from it.
                FileIo.FileHelpers.DeleteFileIfNotBlank(text);
            }

            // Reached when the resource stream is null or any step above threw.
            return System.Windows.Input.Cursors.Arrow;
        }
    }
}
