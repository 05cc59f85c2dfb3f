using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// This container defines which type of notification is used when the alarm expires.
    /// </summary>
    /// <remarks>defined by: choice EcucChoiceContainerDef OsAlarmAction</remarks>
    [Description("This container defines which type of notification is used when the alarm expires.")]
    public enum EnumOsAlarmAction
    {
        /// <remarks>defined by: choice EcucChoiceContainerDef OsAlarmAction value OsAlarmActivateTask</remarks>
        OsAlarmActivateTask = 0,

        /// <remarks>defined by: choice EcucChoiceContainerDef OsAlarmAction value OsAlarmCallback</remarks>
        OsAlarmCallback = 1,

        /// <remarks>defined by: choice EcucChoiceContainerDef OsAlarmAction value OsAlarmIncrementCounter</remarks>
        OsAlarmIncrementCounter = 2,

        /// <remarks>defined by: choice EcucChoiceContainerDef OsAlarmAction value OsAlarmSetEvent</remarks>
        OsAlarmSetEvent = 3,
    }
}
