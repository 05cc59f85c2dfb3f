using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container DataAccessPoint1</remarks>
    public interface IDataAccessPoint1 : IModuleContainer {
        /// <summary>
        /// Reference to the Dap signal the output of the intervention service is mapped to. This reference will automatically set by the plugin methode Update Dap Configuration of the Dap module if RteInterventionServiceOutput == DataAccessPoint is set.   
        /// </summary>
        /// <remarks>defined by: container DataAccessPoint1 containerReference DapSignal</remarks>
        [Description("Reference to the Dap signal the output of the intervention service is mapped to. This reference will automatically set by the plugin methode Update Dap Configuration of the Dap module if RteInterventionServiceOutput == DataAccessPoint is set.   ")]
        string DapSignalRef { get; set; }
    }
}
