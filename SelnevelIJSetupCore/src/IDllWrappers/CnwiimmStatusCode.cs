namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Status Code for CNWImmError.CNWIIMM_STATUS_CALLBACK event
    /// </summary>
    public enum CnwiimmStatusCode : uint
    {
        /// <summary>
        /// Undefined
        /// </summary>
        CNWIIMM_STATUS_UNKNOWN,
        /// <summary>
        /// Install start
        /// </summary>
        CNWIIMM_STATUS_INSTALL_START = 0x5,
        /// <summary>
        /// Install end
        /// </summary>
        CNWIIMM_STATUS_INSTALL_END = 0x6,
        /// <summary>
        /// Install error
        /// </summary>
        CNWIIMM_STATUS_INSTALL_ERROR = 0x7,
        /// <summary>
        /// 'Create Network Port' action start
        /// </summary>
        CNWIIMM_STATUS_CREATE_NETWORK_PORT_START = 0x8,
        /// <summary>
        /// 'Create Network Port' action end
        /// </summary>
        CNWIIMM_STATUS_CREATE_NETWORK_PORT_END = 0x9,
        /// <summary>
        /// 'Create Network Port' action error
        /// </summary>
        CNWIIMM_STATUS_CREATE_NETWORK_PORT_ERROR = 0xA,
        /// <summary>
        /// 'Execute External Application After Creating Network Port' action start
        /// </summary>
        CNWIIMM_STATUS_EXECUTE_EXAPP_AFTER_CREAT_PORT_START = 0xB,
        /// <summary>
        /// 'Execute External Application After Creating Network Port' action end
        /// </summary>
        CNWIIMM_STATUS_EXECUTE_EXAPP_AFTER_CREAT_PORT_END = 0xC,
        /// <summary>
        /// 'Execute External Application After Creating Network Port' action error
        /// </summary>
        CNWIIMM_STATUS_EXECUTE_EXAPP_AFTER_CREAT_PORT_ERROR = 0xD,
        /// <summary>
        /// 'Execute After Creating Network Port' action start
        /// </summary>
        CNWIIMM_STATUS_EXECUTE_AFTER_CREAT_PORT_START = 0xE,
        /// <summary>
        /// 'Execute After Creating Network Port' action end
        /// </summary>
        CNWIIMM_STATUS_EXECUTE_AFTER_CREAT_PORT_END = 0xF,
        /// <summary>
        /// 'Execute After Creating Network Port' action error
        /// </summary>
        CNWIIMM_STATUS_EXECUTE_AFTER_CREAT_PORT_ERROR = 0x10,
        /// <summary>
        /// An action has been cancelled
        /// </summary>
        CNWIIMM_STATUS_CANCEL = 0x11,
        /// <summary>
        /// High bit of the status value; a callback status with this bit set reports an exception,
        /// so test it with a bitwise AND before comparing against the codes above. For example
        /// 0x80000007 carries the mask together with CNWIIMM_STATUS_INSTALL_ERROR. Because the enum
        /// is uint, 0x80000000 fits without overflow, which would not hold for an int-based enum.
        /// Values 1 to 4 are unnamed, so any received value outside this list should be treated as
        /// unknown rather than cast blindly.
        /// </summary>
        CNWIIMM_STATUS_EXCEPTION_MASK = 0x80000000
    }
}
