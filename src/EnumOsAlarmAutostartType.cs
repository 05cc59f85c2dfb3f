using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// This specifies the type of autostart for the alarm..
    /// </summary>
    /// <remarks>defined by: enum OsAlarmAutostartType</remarks>
    [Description("This specifies the type of autostart for the alarm..")]
    public enum EnumOsAlarmAutostartType
    {
        /// <remarks>defined by: enum OsAlarmAutostartType enumerationLiteral: ABSOLUTE</remarks>
        ABSOLUTE = 0,

        /// <remarks>defined by: enum OsAlarmAutostartType enumerationLiteral: RELATIVE</remarks>
        RELATIVE = 1,
    }
}
