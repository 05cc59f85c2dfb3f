using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: module Os</remarks>
    [DefinitionRefAttribute("/AUTOSAR/Os")]
    public interface IOs : IModule {
        /// <summary>
        /// This container represents an OSEK task.
        /// </summary>
        /// <remarks>defined by: container Os containerReference OsTask</remarks>
        [Description("This container represents an OSEK task.")]
        IContainers<IOsTask> OsTask { get; }
    }
}
