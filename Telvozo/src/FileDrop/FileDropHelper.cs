/*
 * Collects what the user dropped onto the app as a list of paths: file paths from a file drop
 * plus, when a bitmap is dropped, the path of a cached copy saved to disk. Drops are ignored while
 * the file dialog view is shown or when the target window isn't the last open window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using App.Views;
using FileCaching;
using Imaging;
using Localization3;

namespace FileDrop
{
    internal abstract class FileDropHelper
    {
        static internal List<string> GetDroppedFiles(object DragEventArgsInst)
        {
            List<string> result = new List<string>();

            // Drops are ignored while the file dialog view is active.
            if (ViewManager.Instance.CurrentView == ViewManager.ViewKind.FileDialogShow)
                return result;

            {
                // The argument must be a DragEventArgs. Other types throw an InvalidCastException.
                DependencyObject source = ((RoutedEventArgs)DragEventArgsInst).Source as DependencyObject;
                if (source != null)
                {
                    Window window = Window.GetWindow(source);
                    if (window != null)
                    {
                        // Only the last window in Application.Current.Windows accepts drops. Drops
                        // onto earlier windows return an empty list.
                        if (Application.Current.Windows.Cast<Window>().LastOrDefault(w => w != null) != window)
                        {
                            return result;
                        }
                    }
                }
            }

            IEnumerable<string> strings = LISTGetDragDropFiles_I(DragEventArgsInst);
            if (strings != null)
            {
                result.AddRange(strings);
            }

            string url = LISTGetDragUrl_I(DragEventArgsInst);
            if (url != null)
            {
                result.Add(url);
            }

            return result;
        }

        static IEnumerable<string> LISTGetDragDropFiles_I(object DragEventArgsInst)
        {
            return ((System.Windows.DragEventArgs)DragEventArgsInst).Data.GetData(System.Windows.DataFormats.FileDrop, true) as IEnumerable<string>;
        }

        static string LISTGetDragUrl_I(object DragEventArgsInst)
        {
            // The target path comes from cache entry 60008, so each dropped bitmap overwrites the
            // same file.
            string url = AppStorage.ResolveCacheEntryPath(GetLocalizedText(60008), true);
            var ba = ((System.Windows.DragEventArgs)DragEventArgsInst).Data;
            var bmp = (System.Windows.Media.Imaging.BitmapSource)ba.GetData(System.Windows.DataFormats.Bitmap, true);
            if (bmp == null)
            {
                return null;
            }

            // The path is returned only when saving succeeds. Otherwise the bitmap is dropped
            // silently.
            if (ImageHelper.TrySaveImage(bmp, url))
            {
                return url;
            }
            return null;
        }

        static internal object GetLocalizedText(int id)
        {
            // Returns the entry for id from StringTable.
            return StringTable.cwao(id);
        }
    }
}
