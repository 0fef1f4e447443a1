/*
 * Extracts byte slices from an input buffer by asking a native library which ranges match a
 * target. IvecXmlParse pins both arrays, writes one TagXmlTarget into unmanaged memory and passes
 * it through TagXml2 to the native request. TryParseIvec then reads back the read-parameter array
 * the native side filled and copies each slice out of the managed input. The native Free call must
 * run before the unmanaged block and pins are released.
 */
namespace Selnevel.IJ.Setup.Net.Cnclxml {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Net.Cnclxml.Properties;

    /// <summary>
    /// CnclxmlWrapper Class.
    /// </summary>
    public class CnclxmlWrapper : DllWrapperBase, ICnclxmlWrapper {
        /// <summary>
        /// IvecXmlParse Method
        /// </summary>
        /// <param name="ivecData">ivecData</param>
        /// <param name="target">target</param>
        /// <param name="parseDataList">parseDataList</param>
        /// <returns>true if IvecXmlParse success</returns>
        public bool IvecXmlParse(byte[] ivecData, byte[] target, out List<byte[]> parseDataList) {
            parseDataList = new List<byte[]>();
            // Null input returns false with an empty list.
            if (target == null || ivecData == null) {
                return false;
            }

            CnclxmlMethod.TagXmlTarget tagXmlTarget = new CnclxmlMethod.TagXmlTarget();
            // Pinned so the address given to native code stays valid until the Free calls at the
            // end.
            GCHandle gcTargetData = GCHandle.Alloc(target, GCHandleType.Pinned);
            tagXmlTarget.Target = gcTargetData.AddrOfPinnedObject();
            // Size in bytes: SizeOf of a byte is 1, so a 10-byte target gives 10.
            tagXmlTarget.TargetSize = new IntPtr(Marshal.SizeOf(target[0]) * target.Length);

            CnclxmlMethod.TagXml2 tagClXml2 = new CnclxmlMethod.TagXml2();
            GCHandle gcivecData = GCHandle.Alloc(ivecData, GCHandleType.Pinned);
            tagClXml2.Stream = gcivecData.AddrOfPinnedObject();
            tagClXml2.StreamSize = new IntPtr(Marshal.SizeOf(ivecData[0]) * ivecData.Length);
            // Sized for one TagXmlTarget plus the target's length in bytes, and released only
            // after the native Free call.
            IntPtr ptrOfTagXmlTarget = GeneralPurposeOperator.AllocHGlobalWithInitialize(Marshal.SizeOf(typeof(CnclxmlMethod.TagXmlTarget)) + (Marshal.SizeOf(target[0]) * target.Length));
            // fDeleteOld is false because the block holds no earlier structure.
            Marshal.StructureToPtr(tagXmlTarget, ptrOfTagXmlTarget, false);
            tagClXml2.TagTarget = ptrOfTagXmlTarget;
            // Only this one target entry is sent.
            tagClXml2.TagTargetNum = 1;

            bool result = false;
            ClxmlError clxmlError = RequestParameterList(ref tagClXml2);
            if (clxmlError == ClxmlError.None) {
                if (TryParseIvec(ivecData, tagClXml2, out parseDataList)) {
                    result = true;
                }
            } else {
                CrossModelHandler.TraceLog("IvecDataParse IvecXmlParse CLXML_RequestParameterList Fail.");
            }

            // Free runs whether or not the request succeeded; if it fails, gathered slices are
            // cleared, while result keeps its earlier value.
            clxmlError = RequestParameterListFree(ref tagClXml2);
            if (clxmlError != ClxmlError.None) {
                parseDataList?.Clear();
            }

            Marshal.FreeHGlobal(ptrOfTagXmlTarget);
            gcivecData.Free();
            gcTargetData.Free();
            return result;
        }

        /// <summary>
        /// Parse IvecData 
        /// </summary>
        /// <param name="ivecData">ivecData</param>
        /// <param name="tagClXml2">tag Clxml</param>
        /// <param name="parseDataList">parse data</param>
        /// <returns>true if parse ok</returns>
        private bool TryParseIvec(byte[] ivecData, CnclxmlMethod.TagXml2 tagClXml2, out List<byte[]> parseDataList) {
            parseDataList = new List<byte[]>();
            try {
                // The native request filled ReadParam and ReadParamNum in this unmanaged block.
                CnclxmlMethod.TagXmlTarget tagXmlTarget = Marshal.PtrToStructure<CnclxmlMethod.TagXmlTarget>(tagClXml2.TagTarget);
                if (tagXmlTarget.ReadParamNum <= 0) {
                    CrossModelHandler.TraceLog("IvecDataParse IvecXmlParse Marshal.PtrToStructure<TagXmlTarget>(tagClXml2.TagTarget) Fail.");
                    return false;
                }

                Type type = typeof(CnclxmlMethod.TagXmlReadParam);
                CnclxmlMethod.TagXmlReadParam[] tagXmlReadParams = new CnclxmlMethod.TagXmlReadParam[tagXmlTarget.ReadParamNum];
                long ptr = tagXmlTarget.ReadParam.ToInt64();
                // Stride for walking the native array: two IntPtr fields, so 16 bytes in a 64-bit
                // process and 8 in a 32-bit one.
                int st = Marshal.SizeOf(type);
                for (int i = 0; i < tagXmlTarget.ReadParamNum; i++) {
                    tagXmlReadParams[i] = (CnclxmlMethod.TagXmlReadParam)Marshal.PtrToStructure(new IntPtr(ptr), type);
                    ptr += st;
                    long readParamSize = tagXmlReadParams[i].ReadPrmSize.ToInt64();
                    byte[] ivec = new byte[readParamSize];
                    // Copies from the managed input, not native memory; offset 4 with size 3
                    // copies ivecData[4] through ivecData[6]. An out-of-range pair throws and is
                    // caught below.
                    Array.Copy(ivecData, tagXmlReadParams[i].ReadPrmOffset.ToInt64(), ivec, 0, readParamSize);
                    parseDataList.Add(ivec);
                }

                return true;
            } catch (Exception e) {
                CrossModelHandler.TraceLog("IvecDataParse TryParseIvec Exception：" + e.Message.ToString(CultureInfo.InvariantCulture));
                return false;
            }
        }

        private ClxmlError RequestParameterList(ref CnclxmlMethod.TagXml2 clxml2) {
            ClxmlError error;
            // Chooses the x64 or x86 library by process bitness; both bind the same entry point
            // name.
            if (Environment.Is64BitProcess) {
                error = NativeMethods.CLXML_RequestParameterList64(ref clxml2);
            } else {
                error = NativeMethods.CLXML_RequestParameterList(ref clxml2);
            }

            return error;
        }

        private ClxmlError RequestParameterListFree(ref CnclxmlMethod.TagXml2 clxml2) {
            ClxmlError error;
            // Same bitness dispatch, releasing the request's result held in clxml2.
            if (Environment.Is64BitProcess) {
                error = NativeMethods.CLXML_RequestParameterListFree64(ref clxml2);
            } else {
                error = NativeMethods.CLXML_RequestParameterListFree(ref clxml2);
            }

            return error;
        }
    }
}
