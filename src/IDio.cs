using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: module Dio</remarks>
    [DefinitionRefAttribute("/AUTOSAR/Dio")]
    public interface IDio : IModule {
        /// <summary>
        /// General DIO module configuration parameters.
        /// </summary>
        /// <remarks>defined by: container Dio containerReference DioGeneral</remarks>
        [Description("General DIO module configuration parameters.")]
        IDioGeneral DioGeneral { get; }

        /// <summary>
        /// Configuration of individual DIO ports, consisting of channels and possible channel groups.&#xD;
        ///                        Nothe that this container definition does not explicitly &#xD;
        ///                        define a symbolic name parameter. Instead, the container&apos;s short name will be used in the Ecu Configuration Description to specify the symbolic name of the port.
        /// </summary>
        /// <remarks>defined by: container Dio containerReference DioPort</remarks>
        [Description("Configuration of individual DIO ports, consisting of channels and possible channel groups.\r\n                        Nothe that this container definition does not explicitly \r\n                        define a symbolic name parameter. Instead, the container\'s short name will be used in the Ecu Configuration Description to specify the symbolic name of the port.")]
        IContainers<IDioPort> DioPort { get; }
    }
}
