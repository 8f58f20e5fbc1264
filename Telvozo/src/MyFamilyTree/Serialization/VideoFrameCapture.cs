using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MyFamilyTree.Serialization
{
    /// <summary>
    /// Provides helpers that capture video frames in the background.
    /// </summary>
    internal static partial class VideoFrameCapture
    {
        /// <summary>
        /// Captures a snapshot of the video at the specified position in the background.
        /// </summary>
        /// <param name="first">The <see cref="MediaPlayer"/> source URI.</param>
        /// <param name="selection">The position of the capture.</param>
        /// <param name="pool">The state passed to the callback.</param>
        /// <param name="init2">The <see cref="FrameCapturedCallback"/> callback.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunCaptureAsync(Object first, TimeSpan selection, Object pool, Object init2)
        {
            // Copies the caller's arguments into a holder whose RevertClass becomes the work item,
            // so the capture runs on a pool thread and this call returns at once. The queue result
            // is discarded, so a refused work item goes unreported.
            _ = MapDistributedTest(new WaitCallback(new IndexerPublisherStub() { m_BridgeEvent = (Uri)first, m_SchemaEvent = selection, m_ServiceEvent = pool, errorEvent = (FrameCapturedCallback)init2 }.RevertClass));
        }

        /// <summary>
        /// Queues the processing of a work item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean MapDistributedTest(Object a) => ThreadPool.QueueUserWorkItem((WaitCallback)a);

        /// <summary>
        /// Captures a frame of the video at each position and passes it to the callback.
        /// </summary>
        /// <param name="reference">The video source URI.</param>
        /// <param name="pol">The positions and their callback states.</param>
        /// <param name="template">The <see cref="FrameCapturedCallback"/> callback.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CaptureWorkerPrimary(Object reference, Dictionary<TimeSpan, Object> pol, Object template)
        {
            // The mutex name is the hash of the source URI, so captures of the same video (or of
            // URIs whose hashes collide) run one at a time across threads and processes.
            Mutex mutex = new(false, reference.GetHashCode().ToString(CultureInfo.InvariantCulture));
            Boolean acquired = false;

            try
            {
                // Blocks with no timeout until any other capture of this source has finished.
                acquired = mutex.WaitOne();
                // Muted and with scrubbing enabled so that setting Position while paused renders
                // the frame at that position without playing sound.
                MediaPlayer mediaElement = new()
                {
                    Volume = 0,
                    ScrubbingEnabled = true
                };
                mediaElement.Open((Uri)reference);
                mediaElement.Pause();

                // Each position is captured in turn on the same player; the state value travels
                // unchanged to the callback.
                foreach (KeyValuePair<TimeSpan, Object> capture in pol)
                {
                    TimeSpan timeSpan = capture.Key;
                    Object bitmapFrame = capture.Value;

                    mediaElement.Position = timeSpan;
                    // Position changes load asynchronously, so this waits a fixed 1.5 seconds for
                    // the frame and natural size to be available; each position costs at least
                    // this much time.
                    Thread.Sleep(1500);

                    // Caps the width at 256 pixels while keeping the aspect ratio: a 1920x1080
                    // video gives scale 0.1333 and a 256x144 bitmap, while a 200x100 video keeps
                    // scale 1. A zero width gives NaN here, which the check below rejects.
                    Double scale = Math.Min(256, mediaElement.NaturalVideoWidth) / (Double)mediaElement.NaturalVideoWidth;
                    Double width = mediaElement.NaturalVideoWidth * scale;
                    Double height = mediaElement.NaturalVideoHeight * scale;

                    // Skips the position, without calling the callback, when the size is unknown
                    // or the media has no video stream.
                    if (width > 0 && height > 0 && mediaElement.HasVideo)
                    {
                        RenderTargetBitmap renderTargetBitmap = new((Int32)width, (Int32)height, 96, 96, PixelFormats.Pbgra32);
                        DrawingVisual drawingVisual = new();

                        using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                        {
                            drawingContext.DrawVideo(mediaElement, new Rect(0, 0, width, height));
                        }

                        renderTargetBitmap.Render(drawingVisual);

                        // Freezing lets the bitmap be used from threads other than this worker.
                        Freezable current = BitmapFrame.Create(renderTargetBitmap).GetCurrentValueAsFrozen();

                        if (template is not null)
                        {
                            if (current is BitmapSource bitmapSource)
                            {
                                // The identity scale produces a second frozen frame, and that copy
                                // is what the callback receives.
                                Freezable freezable = BitmapFrame.Create(new TransformedBitmap(bitmapSource, new ScaleTransform(1, 1))).GetCurrentValueAsFrozen();

                                if (template is not null)
                                {
                                    ((FrameCapturedCallback)template)(freezable as BitmapFrame, bitmapFrame);
                                }
                            }
                        }
                    }
                }

                // Reached only when no exception occurred; the finally block releases the mutex
                // in every case once it has been acquired.
                mediaElement.Close();
            }
            finally
            {
                if (acquired)
                {
                    mutex.ReleaseMutex();
                }

                mutex?.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean NewDistributedTest() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean ReadDistributedTest() => false;

        /// <summary>
        /// Represents a method that receives a captured frame and its state.
        /// </summary>
        /// <param name="frame">The captured <see cref="BitmapFrame"/>.</param>
        /// <param name="state">The state of the capture.</param>
        internal delegate void FrameCapturedCallback(BitmapFrame frame, Object state);

        /// <summary>
        /// Holds the arguments of a background capture.
        /// </summary>
        private sealed partial class IndexerPublisherStub
        {
            // Methods
            /// <summary>
            /// Initializes a new instance of the <see cref="IndexerPublisherStub"/> class.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IndexerPublisherStub() : base()
            {
                AssetFailurePrinter();
                PrepareFailurePrinter(this);
            }

            internal static void PrepareFailurePrinter(object instance)
            {
            }

            /// <summary>
            /// Captures the frame on a worker thread.
            /// </summary>
            /// <param name="last">The work item state.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RevertClass(Object last)
            {
                // Wraps the single position and state in a dictionary so the multi-position
                // capture routine does the work.
                CaptureWorkerPrimary(m_BridgeEvent, new Dictionary<TimeSpan, Object> { { m_SchemaEvent, m_ServiceEvent } }, errorEvent);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AssetFailurePrinter()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean RegisterFailureSchema() => true;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean RevertFailureSchema() => false;

            // Fields
            /// <summary>
            /// The video source.
            /// </summary>
            public Uri? m_BridgeEvent;

            /// <summary>
            /// The position of the capture.
            /// </summary>
            public TimeSpan m_SchemaEvent;

            /// <summary>
            /// The state passed to the callback.
            /// </summary>
            public Object? m_ServiceEvent;

            /// <summary>
            /// The capture callback.
            /// </summary>
            public FrameCapturedCallback? errorEvent;
        }
    }
}
