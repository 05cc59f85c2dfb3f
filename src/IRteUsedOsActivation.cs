using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container RteUsedOsActivation</remarks>
    public interface IRteUsedOsActivation : IModuleContainer {
        /// <summary>
        /// Reference to the OS task that is activated.
        /// </summary>
        /// <remarks>defined by: container RteUsedOsActivation containerReference RteActivationOsTask</remarks>
        [Description("Reference to the OS task that is activated.")]
        string RteActivationOsTaskRef { get; set; }

        /// <summary>
        /// Lets you select the type of the activated OS task (BASIC or EXTENDED).
        /// </summary>
        /// <remarks>defined by: container RteUsedOsActivation containerAttribute RteExpectedTaskType</remarks>
        [Description("Lets you select the type of the activated OS task (BASIC or EXTENDED).")]
        EnumRteExpectedTaskType RteExpectedTaskType { get; set; }
    }
}
