using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DioChannel</remarks>
    public interface IDioChannel : IModuleContainer {
        /// <summary>
        /// Channel Id of the DIO channel. This value will be assigned to the symbolic names.
        /// </summary>
        /// <remarks>defined by: container DioChannel containerAttribute DioChannelId</remarks>
        [Description("Channel Id of the DIO channel. This value will be assigned to the symbolic names.")]
        long DioChannelId { get; set; }
    }
}
