/*
 * Makes a small JPEG thumbnail from a video file on a thread-pool thread and reports the file's
 * relative path through a callback. TryGenerateThumbnail filters by extension and queues the job.
 * GetVideoThumbnail opens the video silently, seeks to one second, waits, and draws the frame into
 * a bitmap at most 256 pixels wide. SaveBitmap stores it under a new name. The callback gets null
 * when the file is filtered out, queuing fails, no video frame is found or saving fails.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VideoThumbnails
{
    internal class VideoThumbnailer
    {
        private static void GetVideoThumbnail(object source, Action<BitmapSource, Action<string>> saveBitmap, Action<string> updateSource)
        {
            using (new ez.BusyScope(nameof(GetVideoThumbnail), ez.BusyScope.BusyScopeMode.Instance, -1))
            {
                MediaPlayer mediaPlayer = new MediaPlayer() { Volume = 0.0, ScrubbingEnabled = true };
                mediaPlayer.Open(new Uri((string)source));
                mediaPlayer.Pause();
                mediaPlayer.Position = TimeSpan.FromSeconds(1.0);

                // Gives the player time to open the file and seek before its size and HasVideo are
                // read, because MediaPlayer opens and seeks without blocking.
                Thread.Sleep(1000);

                // Only wide videos are shrunk: 1920x1080 gives scale 256/1920 and a 256x144
                // thumbnail, while 200x100 keeps scale 1. A width of 0 gives 0/0, so both sizes
                // become NaN and the check below fails.
                double scale = (double)Math.Min(256, mediaPlayer.NaturalVideoWidth) / mediaPlayer.NaturalVideoWidth;
                double width = mediaPlayer.NaturalVideoWidth * scale;
                double height = mediaPlayer.NaturalVideoHeight * scale;
                if (!(width > 0) || !(height > 0) || !mediaPlayer.HasVideo)
                {
                    mediaPlayer.Close();
                    saveBitmap(null, updateSource);
                    return;
                }

                RenderTargetBitmap target = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext context = visual.RenderOpen())
                {
                    context.DrawVideo(mediaPlayer, new Rect(0.0, 0.0, width, height));
                }
                target.Render(visual);
                // Freezing lets the bitmap be used from threads other than this pool thread.
                target.Freeze();
                mediaPlayer.Close();
                saveBitmap(target, updateSource);
            }
        }

        internal static void TryGenerateThumbnail(object source, Action<string> updateSource)
        {
            if (!FileExtensions.FileExtensionFilter.IsSecondaryExtension(source) || FileExtensions.FileExtensionFilter.IsTertiaryExtension(source))
            {
                updateSource(null);
                return;
            }

            try
            {
                QueueThumbnailJob(source, GetVideoThumbnail, SaveBitmap, updateSource);
            }
            catch 
            {
                updateSource(null);
            }
        }

        internal static void QueueThumbnailJob(object source, Action<string, Action<BitmapSource, Action<string>>, Action<string>> runAction, Action<BitmapSource, Action<string>> saveBitmap, Action<string> updateSource)
        {
            // The cast runs on the calling thread, so a non-string source throws inside
            // TryGenerateThumbnail's try block and results in null there.
            string sourcePath = (string)source;
            ThreadPool.QueueUserWorkItem(s => runAction(sourcePath, saveBitmap, updateSource));
        }

        private static void SaveBitmap(BitmapSource target, Action<string> updateSource)
        {
            string filename = Guid.NewGuid().ToString() + ".jpg";
            if (Imaging.ImageHelper.TrySaveImage(target, Path.Combine(FileCaching.AppStorage.PrimaryStorageSubPath, "Thumbnails", filename)))
            {
                updateSource(Path.Combine("Thumbnails", filename));
                return;
            }
            updateSource(null);
        }
    }
}
