using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you select the RTE code generation mode:&#xD;
    ///  – COMPATIBILITY The application header file of a software component can be generated in compatibility mode, which results in functions with standardized names and data structures. The resulting object code usually is not optimized. If the application header file is generated in compatibility mode, an RTE generator from any vendor can be used (provided that the RTE generator supports the compatibility mode).&#xD;
    ///  – VENDOR The application header file of a software component can be generated in vendor mode. This removes compatibility between RTE generators from different vendors but allows you to implement more efficient and implementation-specific data structures, and to perform vendor-specific optimizations.
    /// </summary>
    /// <remarks>defined by: enum RteGenerationMode</remarks>
    [Description("Lets you select the RTE code generation mode:\r\n – COMPATIBILITY The application header file of a software component can be generated in compatibility mode, which results in functions with standardized names and data structures. The resulting object code usually is not optimized. If the application header file is generated in compatibility mode, an RTE\u00A0generator from any vendor can be used (provided that the RTE\u00A0generator supports the compatibility mode).\r\n – VENDOR The application header file of a software component can be generated in vendor mode. This removes compatibility between RTE\u00A0generators from different vendors but allows you to implement more efficient and implementation-specific data structures, and to perform vendor-specific optimizations.")]
    public enum EnumRteGenerationMode
    {
        /// <remarks>defined by: enum RteGenerationMode enumerationLiteral: COMPATIBILITY_MODE</remarks>
        COMPATIBILITY_MODE = 0,

        /// <remarks>defined by: enum RteGenerationMode enumerationLiteral: VENDOR_MODE</remarks>
        VENDOR_MODE = 1,
    }
}
