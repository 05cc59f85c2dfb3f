using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container IoHwAbGeneral</remarks>
    public interface IIoHwAbGeneral : IModuleContainer {
        /// <summary>
        /// Sample time in seconds of the default sample functions. Signals without an age are sampled by the default sample functions.
        /// </summary>
        /// <remarks>defined by: container IoHwAbGeneral containerAttribute DefaultSampleFunctionSampleTime</remarks>
        [Description("Sample time in seconds of the default sample functions. Signals without an age are sampled by the default sample functions.")]
        double DefaultSampleFunctionSampleTime { get; set; }
    }
}
