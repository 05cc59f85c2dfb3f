using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// The ChoiceContainer deals with the fact that each DataElementPrototype might be primitive, arrayed or a record.
    /// </summary>
    /// <remarks>defined by: choice Choice container DataSRKindMapping</remarks>
    [Description("The ChoiceContainer deals with the fact that each DataElementPrototype might be primitive, arrayed or a record.")]
    public enum EnumDataSRKindMapping
    {
        /// <remarks>defined by: choice Choice container DataSRKindMapping value DataSRComplexMapping</remarks>
        DataSRComplexMapping = 0,

        /// <remarks>defined by: choice Choice container DataSRKindMapping value DataSRPrimitive</remarks>
        DataSRPrimitive = 1,
    }
}
