using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Definition of the input signal of the RTE intervention service.
    /// </summary>
    /// <remarks>defined by: enum RteInterventionServiceInput</remarks>
    [Description("Definition of the input signal of the RTE intervention service.")]
    public enum EnumRteInterventionServiceInput
    {
        /// <remarks>defined by: enum RteInterventionServiceInput enumerationLiteral: RteServicePort</remarks>
        RteServicePort = 0,

        /// <remarks>defined by: enum RteInterventionServiceInput enumerationLiteral: DataAccessPoint</remarks>
        DataAccessPoint = 1,
    }
}
