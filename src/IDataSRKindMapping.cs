using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataSRKindMapping</remarks>
    public interface IDataSRKindMapping : IModuleContainer {
        /// <summary>
        /// Non-nullable view of which choice branch is selected.
        /// </summary>
        EnumDataSRKindMapping ChoiceDataSRKindMapping { get; set; }

        /// <summary>
        /// Nullable view of the same choice, so that "no branch selected" can be told apart from
        /// the enum's zero value, DataSRComplexMapping.
        /// </summary>
        EnumDataSRKindMapping? NullableChoiceDataSRKindMapping { get; set; }

        /// <summary>
        /// Mapping of a complex DataElementPrototype.
        /// </summary>
        /// <remarks>defined by: choice Choice container DataSRKindMapping value DataSRComplexMapping</remarks>
        [Description("Mapping of a complex DataElementPrototype.")]
        IContainers<IDataSRComplexMapping> DataSRComplexMapping { get; }

        /// <summary>
        /// Mapping of a primitive DataElementPrototype.
        /// </summary>
        /// <remarks>defined by: choice Choice container DataSRKindMapping value DataSRPrimitive</remarks>
        [Description("Mapping of a primitive DataElementPrototype.")]
        IContainers<IDataSRPrimitive> DataSRPrimitive { get; }
    }
}
