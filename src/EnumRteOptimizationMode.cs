using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you select MEMORY or RUNTIME optimization modes for RTE generation. However, SystemDesk does not support this optimization of RTE code and ignores the option.
    /// </summary>
    /// <remarks>defined by: enum RteOptimizationMode</remarks>
    [Description("Lets you select MEMORY or RUNTIME optimization modes for RTE generation. However, SystemDesk does not support this optimization of RTE code and ignores the option.")]
    public enum EnumRteOptimizationMode
    {
        /// <remarks>defined by: enum RteOptimizationMode enumerationLiteral: MEMORY</remarks>
        MEMORY = 0,

        /// <remarks>defined by: enum RteOptimizationMode enumerationLiteral: RUNTIME</remarks>
        RUNTIME = 1,
    }
}
