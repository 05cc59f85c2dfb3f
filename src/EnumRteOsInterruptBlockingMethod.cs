using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you select a mechanism how interrupts are blocked if INTERRUPT_BLOCKING is selected for exclusive area protection.
    /// </summary>
    /// <remarks>defined by: enum RteOsInterruptBlockingMethod</remarks>
    [Description("Lets you select a mechanism how interrupts are blocked if INTERRUPT_BLOCKING is selected for exclusive area protection.")]
    public enum EnumRteOsInterruptBlockingMethod
    {
        /// <remarks>defined by: enum RteOsInterruptBlockingMethod enumerationLiteral: DISABLE_ALL_INTERRUPTS</remarks>
        DISABLE_ALL_INTERRUPTS = 0,

        /// <remarks>defined by: enum RteOsInterruptBlockingMethod enumerationLiteral: SUSPEND_ALL_INTERRUPTS</remarks>
        SUSPEND_ALL_INTERRUPTS = 1,

        /// <remarks>defined by: enum RteOsInterruptBlockingMethod enumerationLiteral: SUSPEND_OS_INTERRUPTS</remarks>
        SUSPEND_OS_INTERRUPTS = 2,
    }
}
