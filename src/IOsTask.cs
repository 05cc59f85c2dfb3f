using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container OsTask</remarks>
    public interface IOsTask : IModuleContainer {
        /// <summary>
        /// The priority of a task is defined by the value of this attribute. This value has to be understood as a relative value, i.e. the values of OsTaskPriority show only the relative ordering of the tasks.
        /// </summary>
        /// <remarks>defined by: container OsTask containerAttribute OsTaskPriority</remarks>
        [Description("The priority of a task is defined by the value of this attribute. This value has to be understood as a relative value, i.e. the values of OsTaskPriority show only the relative ordering of the tasks.")]
        long OsTaskPriority { get; set; }

        /// <summary>
        /// The OsTaskSchedule attribute defines the preemptability of the task.
        /// </summary>
        /// <remarks>defined by: container OsTask containerAttribute OsTaskSchedule</remarks>
        [Description("The OsTaskSchedule attribute defines the preemptability of the task.")]
        EnumOsTaskSchedule OsTaskSchedule { get; set; }
    }
}
