using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: module IoHwAb</remarks>
    [DefinitionRefAttribute("/AUTOSAR/IoHwAb")]
    public interface IIoHwAb : IModule {
        /// <summary>
        /// General configuration parameters of the I/O hardware abstraction.
        /// </summary>
        /// <remarks>defined by: container IoHwAb containerReference IoHwAbGeneral</remarks>
        [Description("General configuration parameters of the I/O hardware abstraction.")]
        IIoHwAbGeneral IoHwAbGeneral { get; }

        /// <summary>
        /// Contains the sender/receiver and client/server signals of the I/O hardware abstraction.
        /// </summary>
        /// <remarks>defined by: container IoHwAb containerReference IoHwAbSignal</remarks>
        [Description("Contains the sender/receiver and client/server signals of the I/O hardware abstraction.")]
        IIoHwAbSignal IoHwAbSignal { get; }

        /// <summary>
        /// A signal group collects signals with the same age that are sampled together in the context of one OS task.
        /// </summary>
        /// <remarks>defined by: container IoHwAb containerReference IoHwAbSignalGroup</remarks>
        [Description("A signal group collects signals with the same age that are sampled together in the context of one OS task.")]
        IContainers<IIoHwAbSignalGroup> IoHwAbSignalGroup { get; }

        /// <summary>
        /// A sample function is a main function that periodically samples the signals assigned to it.
        /// </summary>
        /// <remarks>defined by: container IoHwAb containerReference IoHwAbSampleFunction</remarks>
        [Description("A sample function is a main function that periodically samples the signals assigned to it.")]
        IContainers<IIoHwAbSampleFunction> IoHwAbSampleFunction { get; }
    }
}
