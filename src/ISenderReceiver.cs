using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container SenderReceiver</remarks>
    public interface ISenderReceiver : IModuleContainer {
        /// <summary>
        /// This parameter determines the maximum age of a signals value in seconds.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerAttribute Age</remarks>
        [Description("This parameter determines the maximum age of a signals value in seconds.")]
        double Age { get; set; }

        /// <summary>
        /// The direction defines whether this signal shall be sent or received.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerAttribute Direction</remarks>
        [Description("The direction defines whether this signal shall be sent or received.")]
        EnumDirection Direction { get; set; }

        /// <summary>
        /// Reference to the sample function that will be used to sample this signal.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerReference IdtSampleFunction</remarks>
        [Description("Reference to the sample function that will be used to sample this signal.")]
        string SampleFunctionRef { get; set; }

        /// <summary>
        /// This is a choice reference to an IO port to input/output the signal.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerChoiceReference RefSignalPort</remarks>
        [Description("This is a choice reference to an IO port to input/output the signal.")]
        string SignalPort { get; set; }

        /// <summary>
        /// Reference to the sender/receiver interface data element. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerReference DataElement</remarks>
        [Description("Reference to the sender/receiver interface data element. This is a list for manual configuration if the signal port is connected to multiple ASWC ports.")]
        IParameters<string> DataElementRef { get; }

        /// <summary>
        /// Reference to the port of the IoHwActraction service component.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerReference ServiceComponentPort</remarks>
        [Description("Reference to the port of the IoHwActraction service component.")]
        string ComponentPort { get; set; }

        /// <summary>
        /// Reference to the signal group this signal is contained in.
        /// </summary>
        /// <remarks>defined by: container SenderReceiver containerReference SignalGroup</remarks>
        [Description("Reference to the signal group this signal is contained in.")]
        string SignalGroupRef { get; set; }
    }
}
