using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Definition of the output signal of the RTE intervention service.
    /// </summary>
    /// <remarks>defined by: enum RteInterventionServiceOutput</remarks>
    [Description("Definition of the output signal of the RTE intervention service.")]
    public enum EnumRteInterventionServiceOutput
    {
        /// <remarks>defined by: enum RteInterventionServiceOutput enumerationLiteral: RteServicePort</remarks>
        RteServicePort = 0,

        /// <remarks>defined by: enum RteInterventionServiceOutput enumerationLiteral: DataAccessPoint</remarks>
        DataAccessPoint = 1,
    }
}
