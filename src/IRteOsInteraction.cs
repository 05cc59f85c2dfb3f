using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container RteOsInteraction</remarks>
    public interface IRteOsInteraction : IModuleContainer {
        /// <summary>
        /// Each instance of this container defines an activation of an OS task that the RTE uses.
        /// </summary>
        /// <remarks>defined by: container RteOsInteraction containerReference RteUsedOsActivation</remarks>
        [Description("Each instance of this container defines an activation of an OS task that the RTE uses.")]
        IContainers<IRteUsedOsActivation> RteUsedOsActivation { get; }
    }
}
