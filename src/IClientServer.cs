using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container ClientServer</remarks>
    public interface IClientServer : IModuleContainer {
        /// <summary>
        /// This parameter determines the maximum age of a signals value in seconds.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerAttribute Age</remarks>
        [Description("This parameter determines the maximum age of a signals value in seconds.")]
        double Age { get; set; }

        /// <summary>
        /// The direction defines whether this signal shall be sent or received.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerAttribute Direction</remarks>
        [Description("The direction defines whether this signal shall be sent or received.")]
        EnumDirection Direction { get; set; }

        /// <summary>
        /// Reference to the sample function that will be used to sample this signal. For Age = 0 this information will be ignored.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerReference IdtSampleFunction</remarks>
        [Description("Reference to the sample function that will be used to sample this signal. For Age = 0 this information will be ignored.")]
        string SampleFunctionRef { get; set; }

        /// <summary>
        /// This is a choice reference to an IO port to input/output the signal.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerChoiceReference RefSignalPort</remarks>
        [Description("This is a choice reference to an IO port to input/output the signal.")]
        string SignalPort { get; set; }

        /// <summary>
        /// Reference to the client/server interface operation. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerReference Operation</remarks>
        [Description("Reference to the client/server interface operation. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.")]
        IParameters<string> OperationRef { get; }

        /// <summary>
        /// Reference to the port of the IoHwActraction service component.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerReference ServiceComponentPort</remarks>
        [Description("Reference to the port of the IoHwActraction service component.")]
        string ComponentPort { get; set; }

        /// <summary>
        /// Reference to the signal group this signal is contained in.
        /// </summary>
        /// <remarks>defined by: container ClientServer containerReference SignalGroup</remarks>
        [Description("Reference to the signal group this signal is contained in.")]
        string SignalGroupRef { get; set; }
    }
}
