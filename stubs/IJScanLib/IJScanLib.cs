// Stand-in for the printer maker's scan library (Selnevel.IJ.IJScanLib), which cannot be had. The scanner is a
// printer of the device description file (SELNEVEL_DEVICES, see stubs/native/devices.h) found by its IP address,
// queue name or USB port; what lies on its glass is the image file named by its "scanimage" key (a white page
// when absent). Scans cut the requested area out of that image; pages are edited, cropped and saved as JPEG,
// PNG or PDF files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Selnevel.IJ.IJScanLib
{
    public class ScanLibException : Exception
    {
        public ScanLibException(IJScanLib.IJScanLib_Error error) : base(error.ToString())
        {
            HResult = (int)error;
        }
    }

    public class IJScanLib
    {
        public enum IJScanLib_Error
        {
            PARAMTER_ERROR = 2,
            OVER_MAXPAGES = 12,
        }

        public class IJScanLib_ScanCapability
        {
            public int adf;
            public int adf_direction;
            public int fb_origin;
            public int fb_size_type;
        }

        public class IJScanLib_Image
        {
            public int resolution;
            public int bps;
            public int rotate;
            public int docType;
            public int descreen;
            public int ausm;
            public double adjust;
            public int threshold;
            public int trim_x;
            public int trim_y;
            public int trim_width;
            public int trim_height;
            public bool NoSave;

            internal Bitmap Scanned;
            internal Bitmap Rendered;
        }

        public class IJScanLib_Job
        {
            /// <summary>0: the glass, otherwise the document feeder (when the scanner has one).</summary>
            public int inputFrom;
            public int x;
            public int y;
            public int width;
            public int height;
            public int adf_max_width;
            public int bps = 24;
            public int resolution = 300;
            public int rotate;
            public int rotate2;
            public int page;
            public int format;
            public List<IJScanLib_Image> images = new List<IJScanLib_Image>();

            public int pages => images.Count;
        }

        private Dictionary<string, string> _device;
        private IJScanLib_ScanCapability _capability;
        private int _adfPages;
        private IJScanLib_Job _job;

        public void Initialize(string usbParentName, string usbPortName, string ipAddress, string nwPrinterName,
            string hostEnvironment, string hostApplicationId, bool testImage, bool testImageFirst, bool debug,
            bool emulator, int emulateAdfMode, int emulateAdfPages, int emulateAdfDirection, int emulateFbOrigin, int emulateFbSizeType)
        {
            _device = FindPrinter(ipAddress, nwPrinterName, usbPortName) ?? throw new ScanLibException(IJScanLib_Error.PARAMTER_ERROR);
            _capability = emulator
                ? new IJScanLib_ScanCapability { adf = emulateAdfMode, adf_direction = emulateAdfDirection, fb_origin = emulateFbOrigin, fb_size_type = emulateFbSizeType }
                : new IJScanLib_ScanCapability { adf = Int("adf", 0), adf_direction = Int("adf_direction", 0), fb_origin = Int("fb_origin", 0), fb_size_type = Int("fb_size_type", 0) };
            _adfPages = emulator ? emulateAdfPages : Int("adf_pages", 1);
        }

        public IJScanLib_Job CreateJob() => _job = new IJScanLib_Job();

        public void Cancel()
        {
            // Scans here end before the call returns, so there is never a scan to stop.
        }

        public void DeleteJob() => _job = null;

        public void Terminate() => _device = null;

        public IJScanLib_ScanCapability GetCapability() => Ready()._capability;

        public IJScanLib_Job Scan(IJScanLib_Job job)
        {
            Ready();
            if (job.width <= 0 || job.height <= 0)
            {
                throw new ScanLibException(IJScanLib_Error.PARAMTER_ERROR);
            }
            int sheets = job.inputFrom != 0 && _capability.adf != 0 ? _adfPages : 1;
            using (System.Drawing.Image glass = _device.TryGetValue("scanimage", out string file) ? System.Drawing.Image.FromFile(file) : null)
            {
                for (int i = 0; i < sheets; i++)
                {
                    var page = new Bitmap(job.width, job.height);
                    using (var g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        if (glass != null)
                        {
                            g.DrawImage(glass, new Rectangle(0, 0, job.width, job.height), new Rectangle(job.x, job.y, job.width, job.height), GraphicsUnit.Pixel);
                        }
                    }
                    job.images.Add(new IJScanLib_Image { resolution = job.resolution, bps = job.bps, rotate = job.rotate, Scanned = page });
                }
            }
            return _job = job;
        }

        public void UpdateJobHandle(IJScanLib_Job job) => _job = job;

        public IJScanLib_Job Image(IJScanLib_Job job)
        {
            Page(job, job.page).Rendered = Render(Page(job, job.page));
            return _job = job;
        }

        public MemoryStream RowToStream(IJScanLib_Image image)
        {
            var stream = new MemoryStream();
            (image.Rendered ?? Render(image)).Save(stream, ImageFormat.Png);
            return stream;
        }

        public IJScanLib_Job Save(IJScanLib_Job job, string path)
        {
            var pages = job.images.Where(i => !i.NoSave).Select(Render).ToList();
            if (pages.Count == 0)
            {
                throw new ScanLibException(IJScanLib_Error.PARAMTER_ERROR);
            }
            if (job.format == 2)
            {
                SavePdf(pages, path);
                return job;
            }
            ImageFormat format = job.format == 1 ? ImageFormat.Png : ImageFormat.Jpeg;
            for (int i = 0; i < pages.Count; i++)
            {
                // More than one page: name_001.ext, name_002.ext, ...
                string file = pages.Count == 1 ? path
                    : Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + (i + 1).ToString("000") + Path.GetExtension(path));
                pages[i].Save(file, format);
            }
            return job;
        }

        /// <summary>Size of the part of the page that is not white.</summary>
        public Size AutoCrop(IJScanLib_Job job)
        {
            Bitmap page = Render(Page(job, job.page));
            int left = page.Width, top = page.Height, right = -1, bottom = -1;
            for (int y = 0; y < page.Height; y++)
            {
                for (int x = 0; x < page.Width; x++)
                {
                    Color c = page.GetPixel(x, y);
                    if (c.R + c.G + c.B < 3 * 240)
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
                }
            }
            return right < 0 ? Size.Empty : new Size(right - left + 1, bottom - top + 1);
        }

        public IJScanLib_Job DeletePage(int index)
        {
            Page(Ready()._job, index);
            _job.images.RemoveAt(index);
            return _job;
        }

        public IJScanLib_Job Move(int src, int dst)
        {
            IJScanLib_Image image = Page(Ready()._job, src);
            Page(_job, dst);
            _job.images.RemoveAt(src);
            _job.images.Insert(dst, image);
            return _job;
        }

        public void DeleteImageCash(int page) => Page(Ready()._job, page).Rendered = null;

        private IJScanLib Ready() => _device != null && _job != null ? this : throw new ScanLibException(IJScanLib_Error.PARAMTER_ERROR);

        private static IJScanLib_Image Page(IJScanLib_Job job, int index) =>
            job != null && index >= 0 && index < job.images.Count ? job.images[index] : throw new ScanLibException(IJScanLib_Error.PARAMTER_ERROR);

        private int Int(string key, int def) => _device.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def;

        /// <summary>The page with its edit settings applied: trimmed, then turned by rotate degrees, gray when bps is 8.</summary>
        private static Bitmap Render(IJScanLib_Image image)
        {
            Bitmap page = image.Scanned;
            if (image.trim_width > 0 && image.trim_height > 0)
            {
                page = page.Clone(new Rectangle(image.trim_x, image.trim_y, image.trim_width, image.trim_height), page.PixelFormat);
            }
            else
            {
                page = new Bitmap(page);
            }
            page.RotateFlip(image.rotate == 90 ? RotateFlipType.Rotate90FlipNone : image.rotate == 180 ? RotateFlipType.Rotate180FlipNone
                : image.rotate == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
            if (image.bps == 8)
            {
                for (int y = 0; y < page.Height; y++)
                {
                    for (int x = 0; x < page.Width; x++)
                    {
                        Color c = page.GetPixel(x, y);
                        int l = (c.R * 30 + c.G * 59 + c.B * 11) / 100;
                        page.SetPixel(x, y, Color.FromArgb(l, l, l));
                    }
                }
            }
            return page;
        }

        /// <summary>Writes the pages as a PDF file with one JPEG image a page.</summary>
        private static void SavePdf(List<Bitmap> pages, string path)
        {
            using (var file = new FileStream(path, FileMode.Create))
            {
                var offsets = new List<long>();
                void Write(string text) { byte[] b = Encoding.ASCII.GetBytes(text); file.Write(b, 0, b.Length); }
                void Begin() { offsets.Add(file.Position); Write($"{offsets.Count} 0 obj\n"); }
                Write("%PDF-1.4\n");
                Begin();
                Write("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                Begin();
                Write("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => $"{3 + 3 * i} 0 R")) + $"] /Count {pages.Count} >>\nendobj\n");
                for (int i = 0; i < pages.Count; i++)
                {
                    int n = 3 + 3 * i, w = pages[i].Width, h = pages[i].Height;
                    var jpeg = new MemoryStream();
                    pages[i].Save(jpeg, ImageFormat.Jpeg);
                    string draw = $"q {w} 0 0 {h} 0 0 cm /Im Do Q";
                    Begin();
                    Write($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {w} {h}] /Resources << /XObject << /Im {n + 1} 0 R >> >> /Contents {n + 2} 0 R >>\nendobj\n");
                    Begin();
                    Write($"<< /Type /XObject /Subtype /Image /Width {w} /Height {h} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {jpeg.Length} >>\nstream\n");
                    jpeg.WriteTo(file);
                    Write("\nendstream\nendobj\n");
                    Begin();
                    Write($"<< /Length {draw.Length} >>\nstream\n{draw}\nendstream\nendobj\n");
                }
                long xref = file.Position;
                Write($"xref\n0 {offsets.Count + 1}\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => $"{o:0000000000} 00000 n \n")));
                Write($"trailer\n<< /Size {offsets.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            }
        }

        /// <summary>The keys of the first [printer] section of the device description file that has the address, name or port.</summary>
        private static Dictionary<string, string> FindPrinter(params string[] wanted)
        {
            string file = Environment.GetEnvironmentVariable("SELNEVEL_DEVICES");
            if (file == null || !File.Exists(file))
            {
                return null;
            }
            var printers = new List<Dictionary<string, string>>();
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    section = line == "[printer]" ? new Dictionary<string, string>() : null;
                    if (section != null) printers.Add(section);
                }
                else if (section != null && !line.StartsWith("#") && line.IndexOf('=') > 0)
                {
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return printers.FirstOrDefault(p => wanted.Any(w => !string.IsNullOrEmpty(w)
                && (p.TryGetValue("ip", out string ip) && ip == w || p.TryGetValue("name", out string n) && n == w || p.TryGetValue("port", out string port) && port == w)));
        }
    }
}
