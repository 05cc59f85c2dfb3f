using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// The OsTaskSchedule attribute defines the preemptability of the task.&#xD;
    /// &#xD;
    ///                                 If this attribute is set to NON, no internal resources may be assigned to this task.
    /// </summary>
    /// <remarks>defined by: enum OsTaskSchedule</remarks>
    [Description("The OsTaskSchedule attribute defines the preemptability of the task.\r\n\r\n                                If this attribute is set to NON, no internal resources may be assigned to this task.")]
    public enum EnumOsTaskSchedule
    {
        /// <remarks>defined by: enum OsTaskSchedule enumerationLiteral: FULL</remarks>
        FULL = 0,

        /// <remarks>defined by: enum OsTaskSchedule enumerationLiteral: NON</remarks>
        NON = 1,
    }
}
