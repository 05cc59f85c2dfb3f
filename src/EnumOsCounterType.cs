using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// This parameter contains the natural type or unit of the counter.
    /// </summary>
    /// <remarks>defined by: enum OsCounterType</remarks>
    [Description("This parameter contains the natural type or unit of the counter.")]
    public enum EnumOsCounterType
    {
        /// <remarks>defined by: enum OsCounterType enumerationLiteral: HARDWARE</remarks>
        HARDWARE = 0,

        /// <remarks>defined by: enum OsCounterType enumerationLiteral: SOFTWARE</remarks>
        SOFTWARE = 1,
    }
}
