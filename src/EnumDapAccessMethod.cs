using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// Describes the data flow direction and the signature of the access function, e.g. &quot;ReadByReference&quot; or &quot;WriteByReference&quot;.
    /// </summary>
    /// <remarks>defined by: enum DapAccessMethod</remarks>
    [Description("Describes the data flow direction and the signature of the access function, e.g. 'ReadByReference' or 'WriteByReference'.")]
    public enum EnumDapAccessMethod
    {
        /// <remarks>defined by: enum DapAccessMethod enumerationLiteral: ReadByReference</remarks>
        ReadByReference = 0,

        /// <remarks>defined by: enum DapAccessMethod enumerationLiteral: WriteByReference</remarks>
        WriteByReference = 1,
    }
}
