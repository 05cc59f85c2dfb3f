using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container IoHwAbSampleFunction</remarks>
    public interface IIoHwAbSampleFunction : IModuleContainer {
        /// <summary>
        /// The period in seconds in which this sample function is called.
        /// </summary>
        /// <remarks>defined by: container IoHwAbSampleFunction containerAttribute SampleTime</remarks>
        [Description("The period in seconds in which this sample function is called.")]
        double SampleTime { get; set; }

        /// <summary>
        /// Description text of the sample function. It is written to the comment of the generated function.
        /// </summary>
        /// <remarks>defined by: container IoHwAbSampleFunction containerAttribute Description</remarks>
        [Description("Description text of the sample function. It is written to the comment of the generated function.")]
        string Description { get; set; }
    }
}
