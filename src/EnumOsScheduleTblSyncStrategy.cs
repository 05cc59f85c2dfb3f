using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// AUTOSAR OS provides support for synchronisation in two ways: explicit and implicit.
    /// </summary>
    /// <remarks>defined by: enum OsScheduleTblSyncStrategy</remarks>
    [Description("AUTOSAR OS provides support for synchronisation in two ways: explicit and implicit.")]
    public enum EnumOsScheduleTblSyncStrategy
    {
        /// <remarks>defined by: enum OsScheduleTblSyncStrategy enumerationLiteral: EXPLICIT</remarks>
        EXPLICIT = 0,

        /// <remarks>defined by: enum OsScheduleTblSyncStrategy enumerationLiteral: IMPLICIT</remarks>
        IMPLICIT = 1,

        /// <remarks>defined by: enum OsScheduleTblSyncStrategy enumerationLiteral: NONE</remarks>
        NONE = 2,
    }
}
