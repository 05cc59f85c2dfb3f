using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataSRComplexMapping</remarks>
    public interface IDataSRComplexMapping : IModuleContainer {
        /// <summary>
        /// Lets you reference a COM signal group for a complex DataElementPrototype.
        /// </summary>
        /// <remarks>defined by: container DataSRComplexMapping containerReference DataSRSignalGroup</remarks>
        [Description("Lets you reference a COM signal group for a complex DataElementPrototype.")]
        string DataSRSignalGroupRef { get; set; }

        /// <summary>
        /// Mapping of one element of a complex DataElementPrototype.
        /// </summary>
        /// <remarks>defined by: container DataSRComplexMapping containerReference DataSRComplexElement</remarks>
        [Description("Mapping of one element of a complex DataElementPrototype.")]
        IContainers<IDataSRComplexElement> DataSRComplexElement { get; }
    }
}
