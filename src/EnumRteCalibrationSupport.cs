using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you select the type of calibration support:&#xD;
    ///  – DOUBLE_POINTERED This type of calibration support is not supported by SystemDesk&apos;s RTE generation feature.&#xD;
    ///  – INITIALIZED_RAM:You can change values during run time (software support necessary).&#xD;
    ///  – NONE: No calibration support.&#xD;
    ///  – SINGLE_POINTERED: This type of calibration support is not supported by SystemDesk&apos;s RTE generation feature.&#xD;
    ///  – OFFLINE: You can change values in the HEX file and flash them to the ECU.
    /// </summary>
    /// <remarks>defined by: enum RteCalibrationSupport</remarks>
    [Description("Lets you select the type of calibration support:\r\n – DOUBLE_POINTERED This type of calibration support is not supported by SystemDesk\'s RTE generation feature.\r\n – INITIALIZED_RAM:You can change values during run time (software support necessary).\r\n – NONE: No calibration support.\r\n – SINGLE_POINTERED: This type of calibration support is not supported by SystemDesk\'s RTE generation feature.\r\n – OFFLINE: You can change values in the HEX file and flash them to the ECU.")]
    public enum EnumRteCalibrationSupport
    {
        /// <remarks>defined by: enum RteCalibrationSupport enumerationLiteral: DOUBLE_POINTERED</remarks>
        DOUBLE_POINTERED = 0,

        /// <remarks>defined by: enum RteCalibrationSupport enumerationLiteral: INITIALIZED_RAM</remarks>
        INITIALIZED_RAM = 1,

        /// <remarks>defined by: enum RteCalibrationSupport enumerationLiteral: NONE</remarks>
        NONE = 2,

        /// <remarks>defined by: enum RteCalibrationSupport enumerationLiteral: SINGLE_POINTERED</remarks>
        SINGLE_POINTERED = 3,

        /// <remarks>defined by: enum RteCalibrationSupport enumerationLiteral: OFFLINE</remarks>
        OFFLINE = 4,
    }
}
