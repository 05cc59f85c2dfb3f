using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DapSignal</remarks>
    public interface IDapSignal : IModuleContainer {
        /// <summary>
        /// Describes the data flow direction and the signature of the access function, e.g. &apos;ReadByReference&apos; or &apos;WriteByReference&apos;.
        /// </summary>
        /// <remarks>defined by: container DapSignal containerAttribute DapAccessMethod</remarks>
        [Description("Describes the data flow direction and the signature of the access function, e.g. \'ReadByReference\' or \'WriteByReference\'.")]
        EnumDapAccessMethod DapAccessMethod { get; set; }

        /// <summary>
        /// Name of the C-function or macro to access the data. It depends on the context if this data access represents a read or write access.
        /// </summary>
        /// <remarks>defined by: container DapSignal containerAttribute DapAccessFunctionName</remarks>
        [Description("Name of the C-function or macro to access the data. It depends on the context if this data access represents a read or write access.")]
        string DapAccessFunctionName { get; set; }

        /// <summary>
        /// Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.
        /// </summary>
        /// <remarks>defined by: container DapSignal containerAttribute DapBaseType</remarks>
        [Description("Base type of the accessed value (boolean, uint8/16/32, sint8/16/32, float32/64). Fixed-point signals are converted to float64.")]
        EnumDapBaseType DapBaseType { get; set; }

        /// <summary>
        /// Number of array elements, if the DataAccessPoint is an array. Otherwise (for scalar parameters) this parameter is not set. Only one-dimensional arrays are supported.
        /// </summary>
        /// <remarks>defined by: container DapSignal containerAttribute DapArraySize</remarks>
        [Description("Number of array elements, if the DataAccessPoint is an array. Otherwise (for scalar parameters) this parameter is not set. Only one-dimensional arrays are supported.")]
        long? DapArraySize { get; set; }

        /// <summary>
        /// Unit of the DapSignal as a string, e.g. &apos;m&apos;, or &apos;s&apos;. The unit is only used for information purposes, not for adaptations of scalings.
        /// </summary>
        /// <remarks>defined by: container DapSignal containerAttribute DapUnit</remarks>
        [Description("Unit of the DapSignal as a string, e.g. \'m\', or \'s\'. The unit is only used for information purposes, not for adaptations of scalings.")]
        string DapUnit { get; set; }

        /// <summary>
        /// Initial value of the DapSignal. This value is returned by read accesses until the value is overwritten the first time. Note that this can be an array of values which are separated by commas, e.g. &apos;1, 2, 3&apos;. As always, floating point values must be given in InvariantCulture, i.e. with a decimal point, not a comma. If the initial value is not specified, it is assumed to be zero.
        /// </summary>
        /// <remarks>defined by: container DapSignal containerAttribute DapInitValue</remarks>
        [Description("Initial value of the DapSignal. This value is returned by read accesses until the value is overwritten the first time. Note that this can be an array of values which are separated by commas, e.g. \'1, 2, 3\'. As always, floating point values must be given in InvariantCulture, i.e. with a decimal point, not a comma. If the initial value is not specified, it is assumed to be zero.")]
        string DapInitValue { get; set; }
    }
}
