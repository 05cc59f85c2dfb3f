using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DioGeneral</remarks>
    public interface IDioGeneral : IModuleContainer {
        /// <summary>
        /// Switches the Development Error Detection and Notification &#xD;
        ///                                ON or OFF
        /// </summary>
        /// <remarks>defined by: container DioGeneral containerAttribute DioDevErrorDetect</remarks>
        [Description("Switches the Development Error Detection and Notification \r\n                                ON or OFF")]
        bool DioDevErrorDetect { get; set; }

        /// <summary>
        /// Adds / removes the service Dio_MaskedWritePort() from the code.
        /// </summary>
        /// <remarks>defined by: container DioGeneral containerAttribute DioMaskedWritePortApi</remarks>
        [Description("Adds / removes the service Dio_MaskedWritePort() from the code.")]
        bool DioMaskedWritePortApi { get; set; }

        /// <summary>
        /// Adds / removes the service Dio_ GetVersionInfo() from the code.
        /// </summary>
        /// <remarks>defined by: container DioGeneral containerAttribute DioVersionInfoApi</remarks>
        [Description("Adds / removes the service Dio_ GetVersionInfo() from the code.")]
        bool DioVersionInfoApi { get; set; }
    }
}
