using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// The Status attribute specifies whether a system with standard or extended status has to be used. Automatic assigment is not supported for this attribute.
    /// </summary>
    /// <remarks>defined by: enum OsStatus</remarks>
    [Description("The Status attribute specifies whether a system with standard or extended status has to be used. Automatic assigment is not supported for this attribute.")]
    public enum EnumOsStatus
    {
        /// <remarks>defined by: enum OsStatus enumerationLiteral: EXTENDED</remarks>
        EXTENDED = 0,

        /// <remarks>defined by: enum OsStatus enumerationLiteral: STANDARD</remarks>
        STANDARD = 1,
    }
}
