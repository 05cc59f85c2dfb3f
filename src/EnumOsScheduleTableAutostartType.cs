using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// This specifies the type of the autostart for the schedule table.
    /// </summary>
    /// <remarks>defined by: enum OsScheduleTableAutostartType</remarks>
    [Description("This specifies the type of the autostart for the schedule table.")]
    public enum EnumOsScheduleTableAutostartType
    {
        /// <remarks>defined by: enum OsScheduleTableAutostartType enumerationLiteral: ABSOLUTE</remarks>
        ABSOLUTE = 0,

        /// <remarks>defined by: enum OsScheduleTableAutostartType enumerationLiteral: RELATIVE</remarks>
        RELATIVE = 1,

        /// <remarks>defined by: enum OsScheduleTableAutostartType enumerationLiteral: SYNCHRON</remarks>
        SYNCHRON = 2,
    }
}
