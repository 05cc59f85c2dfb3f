using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container RunnableEntityMapping</remarks>
    public interface IRunnableEntityMapping : IModuleContainer {
        /// <summary>
        /// Reference to the OS task the runnable entity is mapped to.
        /// </summary>
        /// <remarks>defined by: container RunnableEntityMapping containerReference MappedToTask</remarks>
        [Description("Reference to the OS task the runnable entity is mapped to.")]
        string MappedToTaskRef { get; set; }

        /// <summary>
        /// Reference to the runnable entity that is mapped.
        /// </summary>
        /// <remarks>defined by: container RunnableEntityMapping containerReference Runnable</remarks>
        [Description("Reference to the runnable entity that is mapped.")]
        string RunnableRef { get; set; }

        /// <summary>
        /// Reference to the RTE event that triggers the runnable entity in the OS task.
        /// </summary>
        /// <remarks>defined by: container RunnableEntityMapping containerReference RTEEvent</remarks>
        [Description("Reference to the RTE event that triggers the runnable entity in the OS task.")]
        string RTEEventRef { get; set; }

        /// <summary>
        /// Position of the runnable entity in the OS task. Runnable entities are called in ascending order of their position.
        /// </summary>
        /// <remarks>defined by: container RunnableEntityMapping containerAttribute PositionInTask</remarks>
        [Description("Position of the runnable entity in the OS task. Runnable entities are called in ascending order of their position.")]
        long PositionInTask { get; set; }
    }
}
