using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DioChannelGroup</remarks>
    public interface IDioChannelGroup : IModuleContainer {
        /// <summary>
        /// The DIO channel group is identified in DIO API by a pointer to a data structure (of type Dio_ChannelGroupType). That data structure contains the channel group information. &#xD;
        ///&#xD;
        ///                                        This parameter contains the code fragment that has to be inserted in the API call of the calling module to get the address of the variable in memory which holds the channel group information. Example values are &amp;MyDioGroup1 or &amp;MyDioGroupArray[0]
        /// </summary>
        /// <remarks>defined by: container DioChannelGroup containerAttribute DioChannelGroupIdentification</remarks>
        [Description("The DIO channel group is identified in DIO API by a pointer to a data structure (of type Dio_ChannelGroupType). That data structure contains the channel group information. \r\n\r\n                                        This parameter contains the code fragment that has to be inserted in the API call of the calling module to get the address of the variable in memory which holds the channel group information. Example values are &MyDioGroup1 or &MyDioGroupArray[0]")]
        string DioChannelGroupIdentification { get; set; }

        /// <summary>
        /// This shall be the mask which defines the positions of the channel&#xD;
        ///                                        group. The data type depends on the port width
        /// </summary>
        /// <remarks>defined by: container DioChannelGroup containerAttribute DioPortMask</remarks>
        [Description("This shall be the mask which defines the positions of the channel\r\n                                        group. The data type depends on the port width")]
        long DioPortMask { get; set; }

        /// <summary>
        /// The position of the Channel Group on the port, counted&#xD;
        ///                                        from the LSB. This value can be derived from DioPortMask.&#xD;
        ///                                        calculationFormula = Position of the first bit of DioPortMask which is set to &apos;1&apos; counted from LSB
        /// </summary>
        /// <remarks>defined by: container DioChannelGroup containerAttribute DioPortOffset</remarks>
        [Description("The position of the Channel Group on the port, counted\r\n                                        from the LSB. This value can be derived from DioPortMask.\r\n                                        calculationFormula = Position of the first bit of DioPortMask which is set to \'1\' counted from LSB")]
        long DioPortOffset { get; set; }
    }
}
