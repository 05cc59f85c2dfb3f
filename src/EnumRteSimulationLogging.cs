using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Lets you specify code generation with regard to the measurement and stimulation of variables in a SystemDesk simulation:&#xD;
    ///  – NONE If enabled, only the variables for which you specified measurement access in the software architecture can be measured in a simulation.&#xD;
    ///  – SIMULATION If enabled, global variables are generated for all the data elements, interrunnable variables and operation arguments of the software architecture. All these variables can be measured in a simulation.&#xD;
    ///  – SIMULATION_AND_STIMULATION If enabled, global variables are generated for all the data elements, interrunnable variables and operation arguments of the software architecture. All these variables can be measured in a simulation. You can also stimulate all the stimulatable variables of the software architecture.
    /// </summary>
    /// <remarks>defined by: enum RteSimulationLogging</remarks>
    [Description("Lets you specify code generation with regard to the measurement and stimulation of variables in a SystemDesk simulation:\r\n – NONE If enabled, only the variables for which you specified measurement access in the software architecture can be measured in a simulation.\r\n – SIMULATION If enabled, global variables are generated for all the data elements, interrunnable variables and operation arguments of the software architecture. All these variables can be measured in a simulation.\r\n – SIMULATION_AND_STIMULATION If enabled, global variables are generated for all the data elements, interrunnable variables and operation arguments of the software architecture. All these variables can be measured in a simulation. You can also stimulate all the stimulatable variables of the software architecture.")]
    public enum EnumRteSimulationLogging
    {
        /// <remarks>defined by: enum RteSimulationLogging enumerationLiteral: NONE</remarks>
        NONE = 0,

        /// <remarks>defined by: enum RteSimulationLogging enumerationLiteral: SIMULATION</remarks>
        SIMULATION = 1,

        /// <remarks>defined by: enum RteSimulationLogging enumerationLiteral: SIMULATION_AND_STIMULATION</remarks>
        SIMULATION_AND_STIMULATION = 2,
    }
}
