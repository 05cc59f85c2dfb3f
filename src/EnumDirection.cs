using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// The direction defines if this signal shall be sent or received.
    /// </summary>
    /// <remarks>defined by: enum Direction</remarks>
    [Description("The direction defines if this signal shall be sent or received.")]
    public enum EnumDirection
    {
        /// <remarks>defined by: enum Direction enumerationLiteral: INPUT</remarks>
        INPUT = 0,

        /// <remarks>defined by: enum Direction enumerationLiteral: OUTPUT</remarks>
        OUTPUT = 1,
    }
}
