using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container IoHwAbSignalGroup</remarks>
    public interface IIoHwAbSignalGroup : IModuleContainer {
        /// <summary>
        /// This parameter determines the maximum age in seconds of the values of all signals in this group.
        /// </summary>
        /// <remarks>defined by: container IoHwAbSignalGroup containerAttribute Age</remarks>
        [Description("This parameter determines the maximum age in seconds of the values of all signals in this group.")]
        double Age { get; set; }

        /// <summary>
        /// Reference to the OS task in whose context the signals of this group are sampled.
        /// </summary>
        /// <remarks>defined by: container IoHwAbSignalGroup containerReference OsTask</remarks>
        [Description("Reference to the OS task in whose context the signals of this group are sampled.")]
        string OsTaskRef { get; set; }
    }
}
