using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// (no semantic description has been specified)
    /// </summary>
    /// <remarks>defined by: module Dap</remarks>
    [DefinitionRefAttribute("/torneTec_Sim/Dap")]
    public interface IDap : IModule {
        /// <summary>
        /// Describes the context where the data access points are used, e.g. IoPoints, TestPoints, or RawDataAccessPoints
        /// </summary>
        /// <remarks>defined by: container Dap containerReference DapContext</remarks>
        [Description("Describes the context where the data access points are used, e.g. IoPoints, TestPoints, or RawDataAccessPoints")]
        IContainers<IDapContext> DapContext { get; }
    }
}
