using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <remarks>defined by: container RteGeneration</remarks>
    public interface IRteGeneration : IModuleContainer {
        /// <summary>
        /// Lets you specify whether IN arguments that are passed by reference are generated as pointers to const.
        /// </summary>
        /// <remarks>defined by: container RteGeneration containerAttribute RteUseConstPointerForInArguments</remarks>
        [Description("Lets you specify whether IN arguments that are passed by reference are generated as pointers to const.")]
        bool RteUseConstPointerForInArguments { get; set; }
    }
}
