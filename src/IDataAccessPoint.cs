using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataAccessPoint</remarks>
    public interface IDataAccessPoint : IModuleContainer {
        /// <summary>
        /// Reference to the Dap signal the input of the intervention service is mapped to. This reference will automatically set by the plugin methode Update Dap Configuration of the Dap module if RteInterventionServiceInput == DataAccessPoint is set.   
        /// </summary>
        /// <remarks>defined by: container DataAccessPoint containerReference DapSignal</remarks>
        [Description("Reference to the Dap signal the input of the intervention service is mapped to. This reference will automatically set by the plugin methode Update Dap Configuration of the Dap module if RteInterventionServiceInput == DataAccessPoint is set.   ")]
        string DapSignalRef { get; set; }
    }
}
