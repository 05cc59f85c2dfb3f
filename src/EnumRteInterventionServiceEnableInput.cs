using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// If set to DataAccessPoint the container DataAccessPoint1 is used to map the control signal to a RTE intervention function (warning: these configuration is not standard AUTOSAR compiliant). If set to RteServicePort the port element to be used within the RTE intervention service has to be selected by the component ServiecePort.
    /// </summary>
    /// <remarks>defined by: enum RteInterventionServiceEnableInput</remarks>
    [Description("")]
    public enum EnumRteInterventionServiceEnableInput
    {
        /// <remarks>defined by: enum RteInterventionServiceEnableInput enumerationLiteral: DataAccessPoint</remarks>
        DataAccessPoint = 0,

        /// <remarks>defined by: enum RteInterventionServiceEnableInput enumerationLiteral: RteServicePort</remarks>
        RteServicePort = 1,
    }
}
