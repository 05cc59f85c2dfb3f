using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Definition of the RTE intervention service input - output behavior.
    /// </summary>
    /// <remarks>defined by: enum RteInterventionServiceBehavior</remarks>
    [Description("Definition of the RTE intervention service input - output behavior.")]
    public enum EnumRteInterventionServiceBehavior
    {
        /// <remarks>defined by: enum RteInterventionServiceBehavior enumerationLiteral: WriteBeforeRead</remarks>
        WriteBeforeRead = 0,

        /// <remarks>defined by: enum RteInterventionServiceBehavior enumerationLiteral: ReadBeforeWrite</remarks>
        ReadBeforeWrite = 1,
    }
}
