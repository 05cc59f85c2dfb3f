using torneTec.SystemDesk.Core;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Libraries.BSWPluginBase;


namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAbPlugin.Messages
{
    /// <summary>
    /// Message raised when a reference cannot be resolved; both constructors share the same
    /// severity, module numbers and message code and differ only in link parameters.
    /// </summary>
    public class InfoUnresolvedReference : RawMessage
    {
        /// <summary>
        /// Initializes a new instance of the InfoUnresolvedReference class.
        /// </summary>
        public InfoUnresolvedReference(string reference, object signal, string link)
            : base(Severity.Info)
        {
            this.Initialize();
            this.AddParameter(reference);
            // The link parameter is passed through unchanged, and signal must be non-null because
            // ToString is called on it.
            this.AddParameter(signal.ToString(), link);
        }

        protected void Initialize()
        {
            this.ModuleName = "IoHwAbPlugin";
            this.MainModuleNumber = 103;
            this.SubModuleNumber = 170;
            this.MessageCode = 1037;
            this.DialogFormat = DialogFormat.Extended;
        }

        /// <summary>
        /// This overload builds its link from the container itself.
        /// </summary>
        public InfoUnresolvedReference(IModuleContainer signal, string reference)
            : base(Severity.Info)
        {
            this.Initialize();
            this.AddParameter(reference);
            this.AddParameter(
               signal.GetName(), MessageLinkHelper.GenerateMessageLink(signal));
        }
    }
}
