using System.ComponentModel;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {
    /// <summary>
    /// A scalability class for each System Object OS has to be selected. In order to customize the operating system to the needs of the user and to take full advantage of the processor features the operating system can be scaled according to the scalability classes.&#xD;
    /// &#xD;
    ///                                 If the scalability class is omitted this translates to the OIL AUTO mechanism.
    /// </summary>
    /// <remarks>defined by: enum OsScalabilityClass</remarks>
    [Description("A scalability class for each System Object OS has to be selected. In order to customize the operating system to the needs of the user and to take full advantage of the processor features the operating system can be scaled according to the scalability classes.\r\n\r\n                                If the scalability class is omitted this translates to the OIL AUTO mechanism.")]
    public enum EnumOsScalabilityClass
    {
        /// <remarks>defined by: enum OsScalabilityClass enumerationLiteral: SC1</remarks>
        SC1 = 0,

        /// <remarks>defined by: enum OsScalabilityClass enumerationLiteral: SC2</remarks>
        SC2 = 1,

        /// <remarks>defined by: enum OsScalabilityClass enumerationLiteral: SC3</remarks>
        SC3 = 2,

        /// <remarks>defined by: enum OsScalabilityClass enumerationLiteral: SC4</remarks>
        SC4 = 3,
    }
}
