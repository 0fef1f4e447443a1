using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// Shows an animated GIF file, frame after frame, while it is on screen.
    /// </summary>
    public class AnimationGIFControl : Image
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();

        private BitmapFrame[] frames = new BitmapFrame[0];

        private int frameIndex;

        private string animationPath;

        public AnimationGIFControl()
        {
            timer.Tick += (sender, e) => ShowFrame(frameIndex + 1);
            // The timer runs only while the control is on screen, and only for more than one
            // frame, so a single-frame or missing GIF stays still.
            Loaded += (sender, e) => timer.IsEnabled = frames.Length > 1;
            Unloaded += (sender, e) => timer.Stop();
        }

        /// <summary>
        /// The path of the GIF file shown.
        /// </summary>
        public string AnimationPath
        {
            get => animationPath;
            set
            {
                animationPath = value;
                frames = LoadFrames(value);
                ShowFrame(0);
                // A path set before loading leaves the timer off, and the Loaded handler starts it
                // later.
                timer.IsEnabled = IsLoaded && frames.Length > 1;
            }
        }

        private static BitmapFrame[] LoadFrames(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                CrossModelHandler.TraceLog($"No animation file {path}");
                return new BitmapFrame[0];
            }

            // OnLoad reads the whole image into memory now, so the frames do not depend on the
            // file after this call.
            var decoder = new GifBitmapDecoder(new Uri(Path.GetFullPath(path)), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            var result = new BitmapFrame[decoder.Frames.Count];
            decoder.Frames.CopyTo(result, 0);
            return result;
        }

        private void ShowFrame(int index)
        {
            // With no frames, the image is cleared and the timer interval is left as it was.
            if (frames.Length == 0)
            {
                Source = null;
                return;
            }

            // Wraps past the last frame: with 5 frames, index 5 shows frame 0.
            frameIndex = index % frames.Length;
            Source = frames[frameIndex];
            // Each shown frame sets the wait before the next tick, so every frame keeps its own
            // delay.
            timer.Interval = TimeSpan.FromMilliseconds(GetDelay(frames[frameIndex]));
        }

        /// <summary>
        /// The frame's delay in milliseconds (GIF graphic control extension, in 1/100 s); 100 when unset.
        /// </summary>
        private static int GetDelay(BitmapFrame frame)
        {
            try
            {
                // A GIF delay of 7 gives 70 ms, and a zero or missing delay becomes 100 ms.
                var delay = Convert.ToInt32((frame.Metadata as BitmapMetadata)?.GetQuery("/grctlext/Delay") ?? 0) * 10;
                return delay > 0 ? delay : 100;
            }
            catch (NotSupportedException)
            {
                return 100;
            }
        }
    }
}
