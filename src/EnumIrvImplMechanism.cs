using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you select one of the following mechanisms for implementing the access protection of an interrunnable variable:&#xD;
    ///  – COOPERATIVE_RUNNABLE_PLACEMENT: Protection type using the cooperative runnable placement strategy as defined by AUTOSAR.&#xD;
    ///  – INTERRUPT_BLOCKING: Protection type based on disabling interrupts. You have to specify the interrupt blocking method for implementation of this mechanism.&#xD;
    ///  – NON_PREEMPTIVE_TASK: Protection type using the task blocking strategy with non-preemptive OS tasks as defined by AUTOSAR.&#xD;
    ///  – OS_RESOURCE: Protection type based on a resource lock. You can select an OS resource that is defined for the selected ECU.&#xD;
    ///  – OS_SCHEDULER_LOCK: Protection type based on locking the &apos;scheduler&apos; resource.&#xD;
    ///  – GENERIC_USER_DEFINED: Generic protection type based on user-defined macros. SystemDesk generates the RTE_ENTER_CRITICAL_SECTION() and RTE_LEAVE_CRITICAL_SECTION() macros into the RTE code. You have to define these macros when selecting the GENERIC_USER_DEFINED protection type.
    /// </summary>
    /// <remarks>defined by: enum IrvImplMechanism</remarks>
    [Description("Lets you select one of the following mechanisms for implementing the access protection of an interrunnable variable:\r\n – COOPERATIVE_RUNNABLE_PLACEMENT: Protection type using the cooperative runnable placement strategy as defined by AUTOSAR.\r\n – INTERRUPT_BLOCKING: Protection type based on disabling interrupts. You have to specify the interrupt blocking method for implementation of this mechanism.\r\n – NON_PREEMPTIVE_TASK: Protection type using the task blocking strategy with non-preemptive OS tasks as defined by AUTOSAR.\r\n – OS_RESOURCE: Protection type based on a resource lock. You can select an OS resource that is defined for the selected ECU.\r\n – OS_SCHEDULER_LOCK: Protection type based on locking the 'scheduler' resource.\r\n – GENERIC_USER_DEFINED: Generic protection type based on user-defined macros. SystemDesk generates the RTE_ENTER_CRITICAL_SECTION() and RTE_LEAVE_CRITICAL_SECTION() macros into the RTE code. You have to define these macros when selecting the GENERIC_USER_DEFINED protection type.")]
    public enum EnumIrvImplMechanism
    {
        /// <remarks>defined by: enum IrvImplMechanism enumerationLiteral: INTERRUPT_BLOCKING</remarks>
        INTERRUPT_BLOCKING = 0,

        /// <remarks>defined by: enum IrvImplMechanism enumerationLiteral: COOPERATIVE_RUNNABLE_PLACEMENT</remarks>
        COOPERATIVE_RUNNABLE_PLACEMENT = 1,

        /// <remarks>defined by: enum IrvImplMechanism enumerationLiteral: NON_PREEMPTIVE_TASK</remarks>
        NON_PREEMPTIVE_TASK = 2,

        /// <remarks>defined by: enum IrvImplMechanism enumerationLiteral: OS_RESOURCE</remarks>
        OS_RESOURCE = 3,

        /// <remarks>defined by: enum IrvImplMechanism enumerationLiteral: OS_SCHEDULER_LOCK</remarks>
        OS_SCHEDULER_LOCK = 4,

        /// <remarks>defined by: enum IrvImplMechanism enumerationLiteral: GENERIC_USER_DEFINED</remarks>
        GENERIC_USER_DEFINED = 5,
    }
}
