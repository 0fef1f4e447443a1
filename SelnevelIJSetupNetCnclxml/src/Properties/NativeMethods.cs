namespace Selnevel.IJ.Setup.Net.Cnclxml.Properties {
	using System.Runtime.InteropServices;
	using Selnevel.IJ.Setup.Core.IDllWrappers;

	/// <summary>
	/// Native Methods
	/// </summary>
	internal static class NativeMethods {
		/// <summary>
		/// cnclxml.dll
		/// </summary>
		private const string CNCLXMLDLL = @"x86\cnclxml.dll";

		/// <summary>
		/// cnclxml6.dll
		/// </summary>
		private const string CNCLXMLDLL64 = @"x64\cnclxml6.dll";

		/// <summary>
		/// CLXML_RequestParameterList
		/// </summary>
		/// <param name="clxml2">clxml2</param>
		/// <returns>error code of CLXML_RequestParameterList</returns>
		[DllImport(CNCLXMLDLL, CallingConvention = CallingConvention.StdCall)]
		internal static extern ClxmlError CLXML_RequestParameterList(ref CnclxmlMethod.TagXml2 clxml2);

		/// <summary>
		/// CLXML_RequestParameterListFree
		/// </summary>
		/// <param name="clxml2">clxml2</param>
		/// <returns>error code of CLXML_RequestParameterListFree</returns>
		[DllImport(CNCLXMLDLL, CallingConvention = CallingConvention.StdCall)]
		internal static extern ClxmlError CLXML_RequestParameterListFree(ref CnclxmlMethod.TagXml2 clxml2);

		/// <summary>
		/// CLXML_RequestParameterList
		/// </summary>
		/// <param name="clxml2">clxml2</param>
		/// <returns>error code of CLXML_RequestParameterList</returns>
		[DllImport(CNCLXMLDLL64, EntryPoint = "CLXML_RequestParameterList", CallingConvention = CallingConvention.StdCall)]
		internal static extern ClxmlError CLXML_RequestParameterList64(ref CnclxmlMethod.TagXml2 clxml2);

		/// <summary>
		/// CLXML_RequestParameterListFree
		/// </summary>
		/// <param name="clxml2">clxml2</param>
		/// <returns>error code of CLXML_RequestParameterListFree</returns>
		[DllImport(CNCLXMLDLL64, EntryPoint = "CLXML_RequestParameterListFree", CallingConvention = CallingConvention.StdCall)]
		internal static extern ClxmlError CLXML_RequestParameterListFree64(ref CnclxmlMethod.TagXml2 clxml2);
	}
}
