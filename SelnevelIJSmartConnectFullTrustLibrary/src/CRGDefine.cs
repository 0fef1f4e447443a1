/*
 * Defines the CRG result codes and CRG_Response, a record read from native code whose field order
 * fixes its unmanaged layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    #region CRG Define

    enum CRG_Result
    {
        /// <summary>
        /// Numbers are explicit, so reordering the members keeps each value, and the success codes
        /// run from 0 to 2.
        /// </summary>
        CRG_SUCCESS = 0,
        CRG_SUCCESS_COMPLETE = 1,

        CRG_SUCCESS_CONTINUE = 2,
        CRG_ERROR_NOT_COMPLETE = 3,
        CRG_ERROR_NOT_SUPPORTED = 4,
        CRG_ERROR_THROW_DFC = 5,
        CRG_ERROR_COLLECTING = 6,
        CRG_ERROR_ABORTED = 7,

        CRG_ERROR_UNKNWON = 8,
        CRG_ERROR_NOT_INIT = 9,
        CRG_ERROR_INVALID_ARGS = 10,
        CRG_ERROR_DUPLICATE = 11
    }

    #region struct

    [Serializable]
    struct CRG_Response
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string _friendlyName;
        public IntPtr _data;
        public uint _length;
    }
    #endregion
    #endregion
}
