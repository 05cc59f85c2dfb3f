using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.
    /// </summary>
    /// <remarks>defined by: enum DapBaseType</remarks>
    [Description("Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.")]
    public enum EnumDapBaseType
    {
        /// <remarks>defined by: enum DapBaseType enumerationLiteral: boolean</remarks>
        boolean = 0,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: uint8</remarks>
        uint8 = 1,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: uint16</remarks>
        uint16 = 2,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: uint32</remarks>
        uint32 = 3,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: sint8</remarks>
        sint8 = 4,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: sint16</remarks>
        sint16 = 5,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: sint32</remarks>
        sint32 = 6,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: float32</remarks>
        float32 = 7,

        /// <remarks>defined by: enum DapBaseType enumerationLiteral: float64</remarks>
        float64 = 8,
    }
}
