/*
 * Captures scaled still frames from a video off the UI thread. RunCaptureAsync queues the worker
 * on the thread pool with one position and its caller state. The worker serializes captures
 * through a named system mutex, opens a muted MediaPlayer and seeks to each position. It draws the
 * frame into a bitmap at most 256 pixels wide and passes a frozen BitmapFrame to the callback on
 * the pool thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telvozo.MyFamilyTree
{
    internal static class VideoThumbnailHelper
    {
        internal delegate void CaptureWorkerDelegate(BitmapFrame frame, object state);

        internal static void RunCaptureAsync(Uri source, TimeSpan timeSpan, object state, CaptureWorkerDelegate finalWorkerPrimary)
        {
            ThreadPool.QueueUserWorkItem((p) =>
            CaptureWorkerPrimary(source, new Dictionary<TimeSpan, object> { { timeSpan, state } }, finalWorkerPrimary));
        }

        private static void CaptureWorkerPrimary(Uri source, Dictionary<TimeSpan, object> timeSpans, CaptureWorkerDelegate finalWorkerPrimary)
        {
            System.Threading.Mutex mutex = null;
            bool acquired = false;
            try
            {
                // The name comes from the URI's hash, so captures of one source, or of sources
                // with equal hashes, run one at a time across processes.
                mutex = new Mutex(false, source.GetHashCode().ToString(CultureInfo.InvariantCulture));
                acquired = mutex.WaitOne();
                MediaPlayer player = new MediaPlayer() { Volume = 0, ScrubbingEnabled = true };
                player.Open(source);
                player.Pause();
                foreach (KeyValuePair<TimeSpan, object> pair in timeSpans)
                {
                    TimeSpan timeSpan = pair.Key;
                    object state = pair.Value;
                    player.Position = timeSpan;
                    // Each position costs at least 1.5 seconds before its size is read.
                    Thread.Sleep(1500);

                    // 1920x1080 gives ratio 256/1920, so 256x144; a 200-wide video keeps ratio 1.
                    // A zero width gives NaN, which fails the check below, so no frame is
                    // delivered.
                    double Ratio = (double)Math.Min(256, player.NaturalVideoWidth) / (double)player.NaturalVideoWidth;
                    double Width = ((double)player.NaturalVideoWidth * Ratio);
                    double Height = ((double)player.NaturalVideoHeight * Ratio);
                    if (Width > 0 && Height > 0 && player.HasVideo) {
                        RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Width, (int)Height, 96, 96, PixelFormats.Pbgra32);
                        DrawingVisual visual = new DrawingVisual();
                        using (DrawingContext context = visual.RenderOpen())
                            context.DrawVideo(player, new Rect(0, 0, Width, Height));
                        bitmap.Render(visual);

                        // Freezing lets other threads use the frame.
                        Freezable freezable1 = BitmapFrame.Create(bitmap).GetCurrentValueAsFrozen();
                        BitmapSource bitmapSource;
                        if (finalWorkerPrimary != null)
                        {
                            if ((bitmapSource = freezable1 as BitmapSource) != null)
                            {
                                // A unit ScaleTransform leaves the size unchanged.
                                Freezable freezable2 = BitmapFrame.Create(new TransformedBitmap(bitmapSource, new ScaleTransform(1, 1))).GetCurrentValueAsFrozen();
                                if (finalWorkerPrimary != null)
                                    finalWorkerPrimary(freezable2 as BitmapFrame, state);
                            }
                        }
                    }
                }
                player.Close();
            }
            finally {
                // Released in every case once acquired, so a failed capture leaves no abandoned
                // mutex behind.
                if (acquired)
                    mutex.ReleaseMutex();
                if (mutex != null)
                    mutex.Dispose();
            }
        }
    }
}
