using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataSRMapping</remarks>
    public interface IDataSRMapping : IModuleContainer {
        /// <remarks>defined by: container DataSRMapping containerReference DataElementPrototypeRef</remarks>
        [Description("")]
        string DataElementPrototypeInstanceRef { get; set; }

        /// <summary>
        /// The ChoiceContainer deals with the fact that each DataElementPrototype might be primitive, arrayed or a record.
        /// </summary>
        /// <remarks>defined by: container DataSRMapping containerChoice DataSRKindMapping</remarks>
        [Description("The ChoiceContainer deals with the fact that each DataElementPrototype might be primitive, arrayed or a record.")]
        IDataSRKindMapping DataSRKindMapping { get; }
    }
}
