using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DioPort</remarks>
    public interface IDioPort : IModuleContainer {
        /// <summary>
        /// Numeric identifier of the DIO port. Not all MCU ports may be used for DIO, thus there may be gaps in the list of all IDs. This value will be&#xD;
        ///                                assigned to the DIO port symbolic name (i.e. the SHORT-NAME of the DioPort container).
        /// </summary>
        /// <remarks>defined by: container DioPort containerAttribute DioPortId</remarks>
        [Description("Numeric identifier of the DIO port. Not all MCU ports may be used for DIO, thus there may be gaps in the list of all IDs. This value will be\r\n                                assigned to the DIO port symbolic name (i.e. the SHORT-NAME of the DioPort container).")]
        long DioPortId { get; set; }

        /// <summary>
        /// Configuration of an individual DIO channel. Besides a HW specific channel name which is typically fixed for a specific micro controller, additional symbolic names can be defined per channel.&#xD;
        ///                                Note hat this container definition does not explicitly &#xD;
        ///                                define a symbolic name parameter. Instead, the container&apos;s short name will be used in the Ecu Configuration Description to specify the symbolic name of the channel.
        /// </summary>
        /// <remarks>defined by: container DioPort containerReference DioChannel</remarks>
        [Description("Configuration of an individual DIO channel. Besides a HW specific channel name which is typically fixed for a specific micro controller, additional symbolic names can be defined per channel.\r\n                                Note hat this container definition does not explicitly \r\n                                define a symbolic name parameter. Instead, the container\'s short name will be used in the Ecu Configuration Description to specify the symbolic name of the channel.")]
        IContainers<IDioChannel> DioChannel { get; }

        /// <summary>
        /// Definition and configuration of DIO channel groups. A channel group represents several adjoining DIO channels represented by a logical group. &#xD;
        ///                                Note hat this container definition does not explicitly &#xD;
        ///                                define a symbolic name parameter. Instead, the container&apos;s short name will be used in the Ecu Configuration Description to specify the symbolic name of the channel group.
        /// </summary>
        /// <remarks>defined by: container DioPort containerReference DioChannelGroup</remarks>
        [Description("Definition and configuration of DIO channel groups. A channel group represents several adjoining DIO channels represented by a logical group. \r\n                                Note hat this container definition does not explicitly \r\n                                define a symbolic name parameter. Instead, the container\'s short name will be used in the Ecu Configuration Description to specify the symbolic name of the channel group.")]
        IContainers<IDioChannelGroup> DioChannelGroup { get; }
    }
}
