using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you select one of the following OS task types:&#xD;
    ///  – BASIC: OS task with finite execution time.&#xD;
    ///  – EXTENDED: OS task that has to be activated by OS events.&#xD;
    ///&#xD;
    /// NOTE: Use the Runnable Mapping Editor to change this option. SystemDesk might override manual changes.
    /// </summary>
    /// <remarks>defined by: enum RteExpectedTaskType</remarks>
    [Description("Lets you select one of the following OS task types:\r\n – BASIC: OS task with finite execution time.\r\n – EXTENDED: OS task that has to be activated by OS events.\r\n\r\nNOTE: Use the Runnable Mapping Editor to change this option. SystemDesk might override manual changes.")]
    public enum EnumRteExpectedTaskType
    {
        /// <remarks>defined by: enum RteExpectedTaskType enumerationLiteral: BASIC</remarks>
        BASIC = 0,

        /// <remarks>defined by: enum RteExpectedTaskType enumerationLiteral: EXTENDED</remarks>
        EXTENDED = 1,
    }
}
