using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DapBlock</remarks>
    public interface IDapBlock : IModuleContainer {
        /// <summary>
        /// Describes a signal at a data access point, i.e. a point where the V-ECU implementation reads (writes) data  from (to) the simulator backplane. These signals are candidates for being connected to IO drivers or to an environment model.
        /// </summary>
        /// <remarks>defined by: container DapBlock containerReference DapSignal</remarks>
        [Description("Describes a signal at a data access point, i.e. a point where the V-ECU implementation reads (writes) data  from (to) the simulator backplane. These signals are candidates for being connected to IO drivers or to an environment model.")]
        IContainers<IDapSignal> DapSignal { get; }
    }
}
