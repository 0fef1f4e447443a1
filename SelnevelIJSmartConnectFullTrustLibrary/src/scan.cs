/*
 * Exposes a scanner library through one string-dispatched entry point, CallMethod, which routes
 * names such as Init, Scan, Edit and Save to private methods and usually returns a dictionary
 * whose "Error" entry holds the outcome. Init must succeed first: it initializes the library,
 * creates the shared job object and sets the _init flag that most other operations check before
 * touching that job. Scan appends pages to the job, Edit and SetSaveSetting write per-page
 * settings into it, and Save writes the pages out with chosen ones skipped. Edit renders one page
 * into a byte buffer that GetImageContinue then hands out in bounded chunks, and Delete,
 * DeleteImageCash and Terminate drop that buffer. A single lock serializes these operations, but
 * Cancel does not take it, so it can be called while another operation holds the lock.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.IJScanLib;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System.Drawing;
using Windows.Storage;
using Windows.Data.Json;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Callers reach every operation through CallMethod, and all state below is per instance, so
    /// one Scan object holds one library session and one job.
    /// </summary>
    public class Scan : ILibraryContext
    {
        /// <summary>
        /// Largest number of bytes GetImageContinue returns in one call; a larger rendered image is
        /// split across several calls.
        /// </summary>
        private const Int32 MAX_SIZE = 268435455;

        /// <summary>
        /// Page limit used only by the manual duplex check in ExecScan, which counts each newly
        /// scanned page twice against it.
        /// </summary>
        private const Int32 MAX_SCANNING_PAGE_COUNT = 100;

        /// <summary>
        /// Library wrapper created in the constructor and kept for the whole lifetime of this
        /// object, including after Terminate.
        /// </summary>
        private readonly IJScanLib.IJScanLib _scanLib;

        /// <summary>
        /// Job created by Init; most library calls return an updated job that replaces this
        /// reference, so page count and images are read from the latest returned value.
        /// </summary>
        private IJScanLib.IJScanLib.IJScanLib_Job _job;

        /// <summary>
        /// Bytes of the page last processed by Edit, held until ImagesDataDispose clears them; null
        /// when nothing is buffered.
        /// </summary>
        private Byte[] _imagesData;

        /// <summary>
        /// Offset of the next byte GetImageContinue will copy from _imagesData; reset to zero
        /// whenever the buffer is replaced or cleared.
        /// </summary>
        private Int32 _imagesDataPos;

        /// <summary>
        /// True only between a successful Init and the next Terminate; guarded operations return
        /// PARAMTER_ERROR or return early while it is false.
        /// </summary>
        private Boolean _init;

        /// <summary>
        /// Serializes operations on the library and on the shared job and buffer fields; Cancel
        /// does not take it.
        /// </summary>
        private readonly Object _apiLock = new Object();

        /// <summary>
        /// Fixed values passed to the library's Initialize on every Init call.
        /// </summary>
        private static String startJobHostEnvironment = "windows";
        private static String startJobHostApplicationId = "3110";

        /// <summary>
        /// Only creates the library wrapper; no job exists and _init stays false until Init
        /// succeeds, so guarded calls made before then are refused.
        /// </summary>
        public Scan()
        {
            FullTrustTrace.TraceInfo("in");
            this._scanLib = new IJScanLib.IJScanLib();
            this._init = false;
            FullTrustTrace.TraceInfo("out");
        }

        /// <summary>
        /// Drops the buffered image and rewinds the read offset, then forces a garbage collection
        /// so the released array, which can be very large, is collected now rather than at a later
        /// collection. After this, GetImageContinue reports Error 10 until Edit fills the buffer
        /// again.
        /// </summary>
        private void ImagesDataDispose()
        {
            this._imagesData = null;
            this._imagesDataPos = 0;
            GC.Collect();
        }

        /// <summary>
        /// Dispatches on the exact, case-sensitive method name. Operations that return a value have
        /// it passed back, usually a dictionary with "Error" set to 0 on success; void operations
        /// (Terminate, Cancel, SetSaveSetting, Delete, Move, DeleteImageCash) and any unrecognized
        /// name all yield null, so the return value cannot tell these cases apart.
        /// </summary>
        public Object CallMethod(String methodName, Object param = null)
        {
            FullTrustTrace.TraceInfo("in");
            FullTrustTrace.TraceInfo("param - methodName:" + methodName);
            FullTrustTrace.TraceInfo("param - param:" + param);

            Object ret = null;
            switch (methodName)
            {
                case "Init":
                    ret = this.Init(param);
                    break;
                case "Terminate":
                    this.Terminate();
                    break;
                case "Scan":
                    ret = this.ExecScan(param);
                    break;
                case "Cancel":
                    this.Cancel();
                    break;
                case "Edit":
                    ret = this.Edit(param);
                    break;
                case "SetSaveSetting":
                    this.SetSaveSetting(param);
                    break;
                case "GetImageContinue":
                    ret = this.GetImageContinue();
                    break;
                case "Save":
                    ret = this.Save(param);
                    break;
                case "GetCapability":
                    ret = this.GetCapability();
                    break;
                case "AutoCrop":
                    ret = this.AutoCrop(param);
                    break;
                case "Delete":
                    this.Delete(param);
                    break;
                case "Move":
                    this.Move(param);
                    break;
                case "DeleteImageCash":
                    this.DeleteImageCash(param);
                    break;
            }

            FullTrustTrace.TraceInfo("out");
            return ret;
        }


        /// <summary>
        /// Emulation settings read by GetEmulatorParam and passed field by field, in order, to the
        /// library's Initialize; emulator says whether emulation is turned on at all.
        /// </summary>
        private struct IJScanLib_Emulator
        {
            public Boolean emulator;
            public Int32 emulate_adf_mode;
            public Int32 emulate_adf_pages;
            public Int32 emulate_adf_direction;
            public Int32 emulate_fb_origin;
            public Int32 emulate_fb_size_type;
        }

        /// <summary>
        /// Builds emulation settings from an optional JSON file named ScanEmulator next to the
        /// executing assembly. Without the file, emulation is off and the defaults below apply: one
        /// ADF page and every other value zero.
        /// </summary>
        private Scan.IJScanLib_Emulator GetEmulatorParam()
        {
            Scan.IJScanLib_Emulator emulator = new Scan.IJScanLib_Emulator
            {
                emulator = false,
                emulate_adf_mode = 0,
                emulate_adf_pages = 1,
                emulate_adf_direction = 0,
                emulate_fb_size_type = 0,
                emulate_fb_origin = 0
            };

            //定義ファイルの存在チェック
            String assemblyPath = Assembly.GetExecutingAssembly().Location;
            // The path is the assembly's directory, a backslash and a fixed name with no
            // extension.
            String emulatorDefinePath = Path.GetDirectoryName(assemblyPath) + "\\ScanEmulator";
            // Existence alone turns emulation on; the flag stays true below even if reading or
            // parsing the file then fails.
            emulator.emulator = File.Exists(emulatorDefinePath);
            if (!emulator.emulator)
            {
                return emulator;
            }

            //定義ファイルをJSONとして扱う
            String emulatorDefineString = String.Empty;
            try
            {

                using (TextReader fs = new StreamReader(emulatorDefinePath))
                {
                    emulatorDefineString = fs.ReadToEnd();
                }

                JsonObject emulatorDefine = JsonObject.Parse(emulatorDefineString);
                // GetNamedObject with an empty default means a file without an "emulator" object
                // keeps every default. Only the five known keys are read and any others are
                // ignored; each number is cast to Int32, so a value of 2.7 becomes 2.
                foreach (KeyValuePair<String, IJsonValue> value in emulatorDefine.GetNamedObject("emulator", new JsonObject()))
                {
                    switch (value.Key)
                    {
                        case "emulate_adf_mode":
                            emulator.emulate_adf_mode = (Int32)value.Value.GetNumber();
                            break;
                        case "emulate_adf_pages":
                            emulator.emulate_adf_pages = (Int32)value.Value.GetNumber();
                            break;
                        case "emulate_adf_direction":
                            emulator.emulate_adf_direction = (Int32)value.Value.GetNumber();
                            break;
                        case "emulate_fb_origin":
                            emulator.emulate_fb_origin = (Int32)value.Value.GetNumber();
                            break;
                        case "emulate_fb_size_type":
                            emulator.emulate_fb_size_type = (Int32)value.Value.GetNumber();
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // A read, parse or type error is only logged; values applied before the failure
                // are kept, and the method still returns the settings with emulation on.
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
            }

            return emulator;
        }

        /// <summary>
        /// Initializes the library for the printer given by USB parent name, USB port name, IP
        /// address and network printer name, then creates the job and sets _init. The result
        /// carries Error 0 on success or the exception's HResult on failure, in which case _init
        /// keeps whatever value it had before.
        /// </summary>
        private Object Init(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);

                // The four entries are read before the try block, so a null param or a missing key
                // throws out of Init instead of producing an Error result; a value that is not a
                // string becomes null.
                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                String usb_parent_name = input["UsbParentName"] as String;
                String usb_port_name = input["UsbPrinterPortName"] as String;
                String ip_address = input["IpAddress"] as String;
                String nw_printer_name = input["NwPrinterName"] as String;

                FullTrustTrace.TraceInfo("inputSet - UsbParentName:" + input["UsbParentName"]);
                FullTrustTrace.TraceInfo("inputSet - UsbPrinterPortName:" + input["UsbPrinterPortName"]);
                FullTrustTrace.TraceInfo("inputSet - IpAddress:" + input["IpAddress"]);
                FullTrustTrace.TraceInfo("inputSet - NwPrinterName:" + input["NwPrinterName"]);

                String assemblyPath = Assembly.GetExecutingAssembly().Location;
                // A file named ScanImageTest next to the assembly is only tested for existence and
                // never read; the resulting flag is passed in two argument positions of
                // Initialize.
                String testImageDefinePath = Path.GetDirectoryName(assemblyPath) + "\\ScanImageTest";
                //デバッグ項目ファイルを確認して生成したイメージを先頭ページにつけるかどうかを決定するためのフラグを設定
                Boolean testImageFlg = File.Exists(testImageDefinePath);

                //エミュレーションパラメータを取得
                Scan.IJScanLib_Emulator emulator = this.GetEmulatorParam();
                try
                {
                    //IJSACNLIBの初期化
                    _scanLib.Initialize(usb_parent_name, usb_port_name, ip_address, nw_printer_name,
                                Scan.startJobHostEnvironment, Scan.startJobHostApplicationId, testImageFlg, testImageFlg, false,
                                emulator.emulator, emulator.emulate_adf_mode, emulator.emulate_adf_pages,
                                emulator.emulate_adf_direction, emulator.emulate_fb_origin, emulator.emulate_fb_size_type);
                    // The job is created only after Initialize succeeds, and _init is set last, so
                    // a failure in either call leaves _init unchanged.
                    this._job = this._scanLib.CreateJob();
                    this._init = true;

                    FullTrustTrace.TraceInfo("out");
                    return new Dictionary<String, Object>
                    {
                        { "Error", 0 }
                    };
                }
                catch (ScanLibException e)
                {
                    // The library's own error code is passed back as the Error value.
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }
                catch (Exception e)
                {
                    // Any other exception from Initialize or CreateJob is also turned into an
                    // Error result carrying its HResult instead of propagating.
                    FullTrustTrace.TraceError("Exception:" + e.HResult);
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }
            }
        }

        /// <summary>
        /// Shuts the library session down. Cancel runs before the lock is taken, then Terminate
        /// waits for any operation still holding the lock. The job is deleted, the image buffer
        /// released and the library terminated in that order; if DeleteJob throws a
        /// ScanLibException the later steps are skipped, but the finally block still clears _init,
        /// so later guarded calls are refused either way.
        /// </summary>
        private void Terminate()
        {
            //IJSCANLIB_Terminateで1分くらい戻ってこないので先にキャンセルを発行しておく
            this.Cancel();
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");

                try
                {
                    this._scanLib.DeleteJob();
                    this.ImagesDataDispose();
                    //IJSACNLIBの終了処理
                    this._scanLib.Terminate();
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return;
                }
                finally
                {
                    this._init = false;
                }

                FullTrustTrace.TraceInfo("out");
            }
        }

        /// <summary>
        /// Scans pages into the shared job using the caller's input source, area, maximum ADF
        /// width, bit depth, resolution and rotation values. It returns PARAMTER_ERROR before Init;
        /// on success "Count" is the total number of pages in the job, not only those added by this
        /// call.
        /// </summary>
        private Object ExecScan(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return new Dictionary<String, Object>
                    {
                        { "Error", IJScanLib.IJScanLib.IJScanLib_Error.PARAMTER_ERROR }
                    };
                }

                // Values are parsed through ToString, so they may arrive as strings or boxed
                // numbers; X, Y, Width, Height and AdfMaxWidth go through Double and are
                // truncated, so "210.9" becomes 210, while the other fields must be integer text.
                // These parses run before the try block, so a malformed or missing value throws to
                // the caller and fields already assigned stay in the job.
                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                this._job.inputFrom = Int32.Parse(input["InputFrom"].ToString());
                this._job.x = (Int32)Double.Parse(input["X"].ToString());
                this._job.y = (Int32)Double.Parse(input["Y"].ToString());
                this._job.width = (Int32)Double.Parse(input["Width"].ToString());
                this._job.height = (Int32)Double.Parse(input["Height"].ToString());
                this._job.adf_max_width = (Int32)Double.Parse(input["AdfMaxWidth"].ToString());
                this._job.bps = Int32.Parse(input["Bps"].ToString());
                this._job.resolution = Int32.Parse(input["Resolution"].ToString());
                this._job.rotate = Int32.Parse(input["Rotate"].ToString());
                this._job.rotate2 = Int32.Parse(input["Rotate2"].ToString());
                // Optional flag; when the key is absent the duplex page check below is skipped.
                Boolean validateManualDuplexScanCount = input.ContainsKey("validateManualDuplexScanCount") ? Boolean.Parse(input["validateManualDuplexScanCount"].ToString()) : false;

                // Page count before scanning; used to count the pages added by this scan and as
                // the index from which they are removed after certain errors.
                Int32 startPageCount = this._job.pages;

                FullTrustTrace.TraceInfo("inputSet - InputFrom:" + input["InputFrom"]);
                FullTrustTrace.TraceInfo("inputSet - X:" + input["X"]);
                FullTrustTrace.TraceInfo("inputSet - Y:" + input["Y"]);
                FullTrustTrace.TraceInfo("inputSet - Width:" + input["Width"]);
                FullTrustTrace.TraceInfo("inputSet - Height:" + input["Height"]);
                FullTrustTrace.TraceInfo("inputSet - MaxWidth:" + input["AdfMaxWidth"]);
                FullTrustTrace.TraceInfo("inputSet - Bps:" + input["Bps"]);
                FullTrustTrace.TraceInfo("inputSet - Resolution:" + input["Resolution"]);
                FullTrustTrace.TraceInfo("inputSet - Rotate:" + input["Rotate"]);
                FullTrustTrace.TraceInfo("inputSet - Rotate2:" + input["Rotate2"]);


                try
                {
                    // The returned job replaces the stored one, so the page count read next
                    // includes the newly scanned pages.
                    this._job = this._scanLib.Scan(this._job);

                    FullTrustTrace.TraceInfo("out");

                    // Each page added by this scan is counted twice against
                    // MAX_SCANNING_PAGE_COUNT. With 40 pages before the scan and 30 added, 40 + 60
                    // = 100 passes; with 31 added, 40 + 62 = 102 exceeds the limit and
                    // OVER_MAXPAGES is thrown into the catch below, with the new pages still in
                    // the job. Whether they are then removed depends on the HResult the catch
                    // sees.
                    if (validateManualDuplexScanCount)
                    {
                        Int32 scanedCount = this._job.pages - startPageCount;
                        if (startPageCount + scanedCount * 2 > MAX_SCANNING_PAGE_COUNT)
                        {
                            throw new ScanLibException(IJScanLib.IJScanLib.IJScanLib_Error.OVER_MAXPAGES);
                        }
                    }
                    return new Dictionary<String, Object>
                    {
                        { "Error", 0 },
                        { "Count", this._job.pages }
                    };
                }
                catch (ScanLibException e)
                {
                    // Only ScanLibException is caught, so any other exception from the library or
                    // from the duplex check path propagates out of ExecScan.
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    // For HResult 1 or 12, pages added by this scan are removed by calling
                    // DeletePage at startPageCount again and again, each success replacing _job;
                    // the loop ends only when DeletePage throws a ScanLibException. For other
                    // error codes the scanned pages stay in the job.
                    if (e.HResult == 1 || e.HResult == 12)
                    {
                        //取得できていたページが有れば削除
                        while (true)
                        {
                            try
                            {
                                this._job = this._scanLib.DeletePage(startPageCount);
                            }
                            catch (ScanLibException ex1)
                            {
                                FullTrustTrace.TraceError("ScanLibException:" + ex1.HResult);
                                break;
                            }
                        }
                    }
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }
            }
        }

        /// <summary>
        /// Asks the library to cancel without taking _apiLock, so it can run while another
        /// operation, such as ExecScan, holds the lock. A ScanLibException is only logged, and
        /// nothing is reported to the caller.
        /// </summary>
        private void Cancel()
        {
            FullTrustTrace.TraceInfo("in");
            try
            {
                this._scanLib.Cancel();
            }
            catch (ScanLibException e)
            {
                FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                return;
            }

            FullTrustTrace.TraceInfo("out");
        }

        /// <summary>
        /// Writes one page's processing settings (resolution, bit depth, rotation, document type,
        /// Descreen, Ausm, Adjust, Threshold and the trim rectangle) into the job, has the library
        /// process that image, and buffers the result as bytes. It returns the first chunk of those
        /// bytes in the same shape GetImageContinue uses.
        /// </summary>
        private Object Edit(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return new Dictionary<String, Object>
                    {
                        { "Error", IJScanLib.IJScanLib.IJScanLib_Error.PARAMTER_ERROR }
                    };
                }

                // Page is used directly as the index into the job's images and also stored as the
                // job's current page; an index outside images throws before the library is called.
                // These settings stay in the job even if Image fails.
                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                Int32 page = Int32.Parse(input["Page"].ToString());
                this._job.page = page;

                this._job.images[page].resolution = (Int32)Double.Parse(input["Resolution"].ToString());
                this._job.images[page].bps = Int32.Parse(input["Bps"].ToString());
                this._job.images[page].rotate = Int32.Parse(input["Rotate"].ToString());
                this._job.images[page].docType = Int32.Parse(input["DocType"].ToString());
                this._job.images[page].descreen = Int32.Parse(input["Descreen"].ToString());
                this._job.images[page].ausm = Int32.Parse(input["Ausm"].ToString());
                this._job.images[page].adjust = Double.Parse(input["Adjust"].ToString());
                this._job.images[page].threshold = Int32.Parse(input["Threshold"].ToString());
                this._job.images[page].trim_x = (Int32)Double.Parse(input["Trim_x"].ToString());
                this._job.images[page].trim_y = (Int32)Double.Parse(input["Trim_y"].ToString());
                this._job.images[page].trim_width = (Int32)Double.Parse(input["Trim_width"].ToString());
                this._job.images[page].trim_height = (Int32)Double.Parse(input["Trim_height"].ToString());

                FullTrustTrace.TraceInfo("inputSet - Page:" + input["Page"]);
                FullTrustTrace.TraceInfo("inputSet - Resolution:" + input["Resolution"]);
                FullTrustTrace.TraceInfo("inputSet - Bps:" + input["Bps"]);
                FullTrustTrace.TraceInfo("inputSet - Rotate:" + input["Rotate"]);
                FullTrustTrace.TraceInfo("inputSet - DocType:" + input["DocType"]);
                FullTrustTrace.TraceInfo("inputSet - Descreen:" + input["Descreen"]);
                FullTrustTrace.TraceInfo("inputSet - Ausm:" + input["Ausm"]);
                FullTrustTrace.TraceInfo("inputSet - Adjust:" + input["Adjust"]);
                FullTrustTrace.TraceInfo("inputSet - Threshold:" + input["Threshold"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_x:" + input["Trim_x"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_y:" + input["Trim_y"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_width:" + input["Trim_width"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_height:" + input["Trim_height"]);

                try
                {
                    // On failure the error is returned and any earlier buffer is left in place, so
                    // GetImageContinue keeps serving the remaining bytes of the previous image.
                    this._job = this._scanLib.Image(this._job);
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }

                // The page's image stream is copied into one array and the offset rewound,
                // replacing any earlier buffer even if it had not been fully read.
                this._imagesData = this._scanLib.RowToStream(this._job.images[page]).ToArray();
                this._imagesDataPos = 0;

                FullTrustTrace.TraceInfo("out");
                // GetImageContinue takes the same lock again; a C# lock is re-entrant for the
                // thread that already holds it, so this nested call does not block.
                return GetImageContinue();
            }
        }

        /// <summary>
        /// Returns the next part of the buffered image. Each call copies at most MAX_SIZE bytes
        /// from the current offset and advances it, and NeedContinue tells the caller whether bytes
        /// remain. When nothing is buffered, the buffer is empty or it has been fully read, the
        /// result is Error 10 with a null image.
        /// </summary>
        private Object GetImageContinue()
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return new Dictionary<String, Object>
                    {
                        { "Error", IJScanLib.IJScanLib.IJScanLib_Error.PARAMTER_ERROR }
                    };
                }

                if (this._imagesData == null || this._imagesDataPos >= this._imagesData.Length)
                {
                    return new Dictionary<String, Object>
                    {
                        { "Error", 10 },
                        { "NeedContinue", false },
                        { "Image", null }
                    };
                }

                // For a 300,000,000-byte buffer the first call copies 268,435,455 bytes with
                // NeedContinue true, the second copies the remaining 31,564,545 with NeedContinue
                // false, and a third call hits the check above and gets Error 10. A buffer of
                // MAX_SIZE bytes or fewer comes back whole in one call with NeedContinue false.
                Int32 readSize = (this._imagesData.Length - this._imagesDataPos) <= Scan.MAX_SIZE ? this._imagesData.Length - this._imagesDataPos : Scan.MAX_SIZE;
                Boolean needContinue = readSize < this._imagesData.Length - this._imagesDataPos ? true : false;

                // A new array is returned each time, so the caller's chunk does not share storage
                // with _imagesData.
                Byte[] bytes = new Byte[readSize];
                Array.Copy(this._imagesData, this._imagesDataPos, bytes, 0, readSize);
                this._imagesDataPos += readSize;

                FullTrustTrace.TraceInfo("out");
                return new Dictionary<String, Object>
                {
                    { "Error", 0 },
                    { "NeedContinue", needContinue },
                    { "Image", bytes }
                };
            }
        }

        /// <summary>
        /// Writes the same per-page settings as Edit into the job and hands the job to
        /// UpdateJobHandle, without processing the image or touching the image buffer. Nothing is
        /// returned, and parse errors and library exceptions are not caught here, so they reach the
        /// caller of CallMethod.
        /// </summary>
        private void SetSaveSetting(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                Int32 page = Int32.Parse(input["Page"].ToString());
                this._job.page = page;

                this._job.images[page].resolution = (Int32)Double.Parse(input["Resolution"].ToString());
                this._job.images[page].bps = Int32.Parse(input["Bps"].ToString());
                this._job.images[page].rotate = Int32.Parse(input["Rotate"].ToString());
                this._job.images[page].docType = Int32.Parse(input["DocType"].ToString());
                this._job.images[page].descreen = Int32.Parse(input["Descreen"].ToString());
                this._job.images[page].ausm = Int32.Parse(input["Ausm"].ToString());
                this._job.images[page].adjust = Double.Parse(input["Adjust"].ToString());
                this._job.images[page].threshold = Int32.Parse(input["Threshold"].ToString());
                this._job.images[page].trim_x = (Int32)Double.Parse(input["Trim_x"].ToString());
                this._job.images[page].trim_y = (Int32)Double.Parse(input["Trim_y"].ToString());
                this._job.images[page].trim_width = (Int32)Double.Parse(input["Trim_width"].ToString());
                this._job.images[page].trim_height = (Int32)Double.Parse(input["Trim_height"].ToString());

                FullTrustTrace.TraceInfo("inputSet - Page:" + input["Page"]);
                FullTrustTrace.TraceInfo("inputSet - Resolution:" + input["Resolution"]);
                FullTrustTrace.TraceInfo("inputSet - Bps:" + input["Bps"]);
                FullTrustTrace.TraceInfo("inputSet - Rotate:" + input["Rotate"]);
                FullTrustTrace.TraceInfo("inputSet - DocType:" + input["DocType"]);
                FullTrustTrace.TraceInfo("inputSet - Descreen:" + input["Descreen"]);
                FullTrustTrace.TraceInfo("inputSet - Ausm:" + input["Ausm"]);
                FullTrustTrace.TraceInfo("inputSet - Adjust:" + input["Adjust"]);
                FullTrustTrace.TraceInfo("inputSet - Threshold:" + input["Threshold"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_x:" + input["Trim_x"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_y:" + input["Trim_y"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_width:" + input["Trim_width"]);
                FullTrustTrace.TraceInfo("inputSet - Trim_height:" + input["Trim_height"]);

                this._scanLib.UpdateJobHandle(this._job);

                FullTrustTrace.TraceInfo("out");
            }
        }

        /// <summary>
        /// Saves the job's pages to Path in the given Format, leaving out the pages listed in
        /// NoSavePages, and returns Error 0 or the library's HResult.
        /// </summary>
        private Object Save(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return new Dictionary<String, Object>
                    {
                        { "Error", IJScanLib.IJScanLib.IJScanLib_Error.PARAMTER_ERROR }
                    };
                }

                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                String noSavePages = input["NoSavePages"] as String;
                String path = input["Path"] as String;
                this._job.format = Int32.Parse(input["Format"].ToString());

                FullTrustTrace.TraceInfo("inputSet - NoSavePages:" + input["NoSavePages"]);
                FullTrustTrace.TraceInfo("inputSet - Path:" + input["Path"]);
                FullTrustTrace.TraceInfo("inputSet - Format:" + input["Format"]);

                // Every page's NoSave flag is cleared first, so exclusions from an earlier Save do
                // not carry over.
                for (Int32 i = 0; i < this._job.images.Count(); i++)
                {
                    this._job.images[i].NoSave = false;
                }

                // NoSavePages is a comma-separated list of page indexes; empty pieces are skipped,
                // so "0,2," marks pages 0 and 2 and "" marks none. A value that is not a string is
                // treated as absent, and a non-numeric or out-of-range piece throws before Save is
                // called, leaving the flags set so far.
                if (noSavePages != null)
                {
                    String[] noSavePage = input["NoSavePages"].ToString().Split(',');
                    foreach (String s in noSavePage)
                    {
                        if (s == "")
                        {
                            continue;
                        }

                        this._job.images[Int32.Parse(s)].NoSave = true;
                    }
                }

                try
                {
                    // The returned job replaces the stored one only when Save succeeds.
                    this._job = this._scanLib.Save(this._job, path);

                    FullTrustTrace.TraceInfo("out");
                    return new Dictionary<String, Object>
                    {
                        { "Error", 0 }
                    };
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }
            }
        }

        /// <summary>
        /// Asks the library for the scanner's capabilities and copies the ADF flag, ADF direction,
        /// flatbed origin and flatbed size type into the result.
        /// </summary>
        private Object GetCapability()
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return new Dictionary<String, Object>
                    {
                        { "Error", IJScanLib.IJScanLib.IJScanLib_Error.PARAMTER_ERROR }
                    };
                }

                try
                {
                    IJScanLib.IJScanLib.IJScanLib_ScanCapability capa = this._scanLib.GetCapability();

                    FullTrustTrace.TraceInfo("out");
                    return new Dictionary<String, Object>
                    {
                        { "Error", 0 },
                        { "Adf", capa.adf },
                        { "AdfDirection", capa.adf_direction },
                        { "FbOrigin", capa.fb_origin },
                        { "FbSizeType",capa.fb_size_type }
                    };
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }
            }
        }

        /// <summary>
        /// Sets the job's current page from Page and asks the library for the auto-crop size of
        /// that page, returned as Width and Height.
        /// </summary>
        private Object AutoCrop(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return new Dictionary<String, Object>
                    {
                        { "Error", IJScanLib.IJScanLib.IJScanLib_Error.PARAMTER_ERROR }
                    };
                }

                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                this._job.page = Int32.Parse(input["Page"].ToString());

                FullTrustTrace.TraceInfo("inputSet - Page:" + input["Page"]);

                try
                {
                    Size size = this._scanLib.AutoCrop(this._job);

                    FullTrustTrace.TraceInfo("out");
                    return new Dictionary<String, Object>
                    {
                        { "Error", 0 },
                        { "Width", size.Width },
                        { "Height", size.Height }
                    };
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return new Dictionary<String, Object>
                    {
                        { "Error", e.HResult }
                    };
                }
            }
        }

        /// <summary>
        /// Removes one page through the library, replacing the job with the returned one. Errors,
        /// including a call before Init, are only logged, and CallMethod returns null either way.
        /// </summary>
        private void Delete(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return;
                }

                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                Int32 page = Int32.Parse(input["Page"].ToString());

                FullTrustTrace.TraceInfo("inputSet - Page:" + input["Page"]);

                try
                {
                    this._job = this._scanLib.DeletePage(page);
                    // The buffer is dropped only after a successful delete, so GetImageContinue
                    // stops serving bytes produced before the deletion; on failure the buffer is
                    // kept.
                    this.ImagesDataDispose();
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return;
                }

                FullTrustTrace.TraceInfo("out");
            }
        }

        /// <summary>
        /// Moves the page at index SrcPso to index DstPso in the library and takes the returned
        /// job. Unlike Delete, the image buffer is kept, so GetImageContinue can still return
        /// remaining bytes rendered before the move.
        /// </summary>
        private void Move(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return;
                }

                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                // The keys are spelled SrcPso and DstPso, and callers must use these exact names.
                Int32 src = Int32.Parse(input["SrcPso"].ToString());
                Int32 dst = Int32.Parse(input["DstPso"].ToString());

                FullTrustTrace.TraceInfo("inputSet - SrcPso:" + input["SrcPso"]);
                FullTrustTrace.TraceInfo("inputSet - DstPso:" + input["DstPso"]);

                try
                {
                    this._job = this._scanLib.Move(src, dst);
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return;
                }

                FullTrustTrace.TraceInfo("out");
            }
        }

        /// <summary>
        /// Asks the library to drop its cached data for one page, then clears the local image
        /// buffer. On a library error the buffer is kept and the error is only logged.
        /// </summary>
        private void DeleteImageCash(Object param)
        {
            lock (this._apiLock)
            {
                FullTrustTrace.TraceInfo("in");
                FullTrustTrace.TraceInfo("param - param:" + param);
                if (!this._init)
                {
                    FullTrustTrace.TraceError("init error");
                    return;
                }

                Dictionary<String, Object> input = param as Dictionary<String, Object>;
                Int32 page = Int32.Parse(input["Page"].ToString());

                try
                {
                    this._scanLib.DeleteImageCash(page);
                }
                catch (ScanLibException e)
                {
                    FullTrustTrace.TraceError("ScanLibException:" + e.HResult);
                    return;
                }

                this.ImagesDataDispose();
                FullTrustTrace.TraceInfo("out");
            }
        }
    }
}
