/*
 * Sequential-layout structs exchanged with the native parameter-list calls: TagXml2 holds the
 * input stream and a pointer to TagXmlTarget entries, each of which points to an array of
 * TagXmlReadParam offset-size pairs.
 */
namespace Selnevel.IJ.Setup.Net.Cnclxml {
	using System;
    using System.Runtime.InteropServices;
	using Selnevel.IJ.Setup.Core.IDllWrappers;
	using Selnevel.IJ.Setup.Net.Cnclxml.Properties;

    internal static class CnclxmlMethod {
		[StructLayout(LayoutKind.Sequential)]
		public struct TagXml2 {
			public IntPtr Stream;
			public IntPtr StreamSize;
			public IntPtr OutStream;
			public IntPtr OutStreamSize;
			public IntPtr TagTarget;
			public int TagTargetNum;
			public IntPtr ParseSize;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TagXmlTarget {
			public IntPtr Target;
			public IntPtr TargetSize;
			public IntPtr ReadParam;
			public int ReadParamNum;
			public IntPtr WriteParam;
			public int WriteParamNum;
			public int Result;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TagXmlReadParam {
			/// <summary>
			/// Offset into the input stream, paired with ReadPrmSize below.
			/// </summary>
			public IntPtr ReadPrmOffset;
			public IntPtr ReadPrmSize;
		}
	}
}
