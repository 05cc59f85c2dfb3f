using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataSRComplexElement</remarks>
    public interface IDataSRComplexElement : IModuleContainer {
        /// <summary>
        /// Lets you specify the position of an element of a complex DataElementPrototype.
        /// </summary>
        /// <remarks>defined by: container DataSRComplexElement containerAttribute ElementPosition</remarks>
        [Description("Lets you specify the position of an element of a complex DataElementPrototype.")]
        long ElementPosition { get; set; }

        /// <summary>
        /// Lets you reference a COM group signal for an element of a complex DataElementPrototype.
        /// </summary>
        /// <remarks>defined by: container DataSRComplexElement containerReference DataSRGroupSignal</remarks>
        [Description("Lets you reference a COM group signal for an element of a complex DataElementPrototype.")]
        string DataSRGroupSignalRef { get; set; }
    }
}
