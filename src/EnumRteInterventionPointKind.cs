using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Reference to the PortPrototype which contains the ClientServerOperation to be intercepted by the RTE intervention service.
    /// </summary>
    /// <remarks>defined by: enum RteInterventionPointKind</remarks>
    [Description("")]
    public enum EnumRteInterventionPointKind
    {
        /// <remarks>defined by: enum RteInterventionPointKind enumerationLiteral: Read</remarks>
        Read = 0,

        /// <remarks>defined by: enum RteInterventionPointKind enumerationLiteral: Status</remarks>
        Status = 1,

        /// <remarks>defined by: enum RteInterventionPointKind enumerationLiteral: Write</remarks>
        Write = 2,
    }
}
