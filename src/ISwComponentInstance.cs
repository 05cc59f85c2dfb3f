using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container SwComponentInstance</remarks>
    public interface ISwComponentInstance : IModuleContainer {
        /// <summary>
        /// Reference to the implementation of the software component that is used for this instance.
        /// </summary>
        /// <remarks>defined by: container SwComponentInstance containerReference Implementation</remarks>
        [Description("Reference to the implementation of the software component that is used for this instance.")]
        string ImplementationRef { get; set; }

        /// <summary>
        /// Reference to the service component prototype this instance configures.
        /// </summary>
        /// <remarks>defined by: container SwComponentInstance containerReference ServiceComponentPrototype</remarks>
        [Description("Reference to the service component prototype this instance configures.")]
        string ServiceComponentPrototypeRef { get; set; }

        /// <summary>
        /// Reference to the software component instance this instance configures.
        /// </summary>
        /// <remarks>defined by: container SwComponentInstance containerReference SoftwareComponentInstance</remarks>
        [Description("Reference to the software component instance this instance configures.")]
        string SoftwareComponentInstanceRef { get; set; }

        /// <summary>
        /// Mapping of a runnable entity of this instance to an OS task.
        /// </summary>
        /// <remarks>defined by: container SwComponentInstance containerReference RunnableEntityMapping</remarks>
        [Description("Mapping of a runnable entity of this instance to an OS task.")]
        IContainers<IRunnableEntityMapping> RunnableEntityMapping { get; }
    }
}
