using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Describes the type of context where the data access points are used, e.g. &quot;IoPoints&quot;, &quot;TestPoints&quot;, or &quot;RawDataAccessPoints&quot;.
    /// </summary>
    /// <remarks>defined by: enum DapContextKind</remarks>
    [Description("Describes the type of context where the data access points are used, e.g. \'IoPoints\', \'TestPoints\', or \'RawDataAccessPoints\'.")]
    public enum EnumDapContextKind
    {
        /// <remarks>defined by: enum DapContextKind enumerationLiteral: IoPoints</remarks>
        IoPoints = 0,

        /// <remarks>defined by: enum DapContextKind enumerationLiteral: TestPoints</remarks>
        TestPoints = 1,

        /// <remarks>defined by: enum DapContextKind enumerationLiteral: RawDataAccessPoints</remarks>
        RawDataAccessPoints = 2,
    }
}
