using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container IoHwAbSignal</remarks>
    public interface IIoHwAbSignal : IModuleContainer {
        /// <summary>
        /// A signal that is connected to a data element of a sender/receiver interface.
        /// </summary>
        /// <remarks>defined by: container IoHwAbSignal containerReference SenderReceiver</remarks>
        [Description("A signal that is connected to a data element of a sender/receiver interface.")]
        IContainers<ISenderReceiver> SenderReceiver { get; }

        /// <summary>
        /// A signal that is connected to an operation of a client/server interface.
        /// </summary>
        /// <remarks>defined by: container IoHwAbSignal containerReference ClientServer</remarks>
        [Description("A signal that is connected to an operation of a client/server interface.")]
        IContainers<IClientServer> ClientServer { get; }
    }
}
