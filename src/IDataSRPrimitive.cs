using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataSRPrimitive</remarks>
    public interface IDataSRPrimitive : IModuleContainer {
        /// <summary>
        /// Reference to the ComSignal this primitive element is mapped to.
        /// </summary>
        /// <remarks>defined by: container DataSRPrimitive containerReference DataSRPrimitiveSignal</remarks>
        [Description("Reference to the ComSignal this primitive element is mapped to.")]
        string DataSRPrimitiveSignalRef { get; set; }
    }
}
