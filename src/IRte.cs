using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: module Rte</remarks>
    [DefinitionRefAttribute("/AUTOSAR/Rte")]
    public interface IRte : IModule {
        /// <summary>
        /// This container holds the parameters for the configuration of the RTE generation.
        /// </summary>
        /// <remarks>defined by: container Rte containerReference RteGeneration</remarks>
        [Description("This container holds the parameters for the configuration of the RTE generation.")]
        IRteGeneration RteGeneration { get; }

        /// <summary>
        /// Interaction of the RTE with the OS.
        /// </summary>
        /// <remarks>defined by: container Rte containerReference RteOsInteraction</remarks>
        [Description("Interaction of the RTE with the OS.")]
        IRteOsInteraction RteOsInteraction { get; }

        /// <summary>
        /// Configuration of a software component instance, in particular the mapping of its runnable entities to OS tasks.
        /// </summary>
        /// <remarks>defined by: container Rte containerReference SwComponentInstance</remarks>
        [Description("Configuration of a software component instance, in particular the mapping of its runnable entities to OS tasks.")]
        IContainers<ISwComponentInstance> SwComponentInstance { get; }
    }
}
