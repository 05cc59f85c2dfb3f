using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// This specifies the type of the resource.
    /// </summary>
    /// <remarks>defined by: enum OsResourceProperty</remarks>
    [Description("This specifies the type of the resource.")]
    public enum EnumOsResourceProperty
    {
        /// <remarks>defined by: enum OsResourceProperty enumerationLiteral: INTERNAL</remarks>
        INTERNAL = 0,

        /// <remarks>defined by: enum OsResourceProperty enumerationLiteral: LINKED</remarks>
        LINKED = 1,

        /// <remarks>defined by: enum OsResourceProperty enumerationLiteral: STANDARD</remarks>
        STANDARD = 2,
    }
}
