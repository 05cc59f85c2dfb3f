using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container Calibration</remarks>
    public interface IComponentTypeCalibration : IModuleContainer {
        /// <summary>
        /// Lets you specify whether calibration support is activated for a software component or not.
        /// </summary>
        /// <remarks>defined by: container Calibration containerAttribute CalibrationSupportEnabled</remarks>
        [Description("Lets you specify whether calibration support is activated for a software component or not.")]
        bool CalibrationSupportEnabled { get; set; }

        /// <summary>
        /// Lets you select a software component for activating calibration support.&#xD;
        ///&#xD;
        /// NOTE: This option is changed automatically by the Plugin - Update RTE Configuration command. SystemDesk might override manual changes.
        /// </summary>
        /// <remarks>defined by: container Calibration containerReference SwcType</remarks>
        [Description("Lets you select a software component for activating calibration support.\r\n\r\nNOTE: This option is changed automatically by the Plugin - Update RTE Configuration command. SystemDesk might override manual changes.")]
        string ComponentTypeRef { get; set; }
    }
}
