// Stand-in for the host application's API (messages, environment, help): messages are printed to
// the console and kept in a log; only the members that the plug-in, the example and the tests use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Core
{
    public enum Severity { Info, Warning, Error, Exception }

    public enum DialogFormat { PopupBox, MessageBar, Popup, Extended }

    public enum DialogResultCode { Yes, No }

    public class MessageParameter
    {
        public string Value { get; set; }

        public string Link { get; set; }
    }

    /// <summary>A message of a plug-in to the host's message output.</summary>
    public class RawMessage
    {
        /// <summary>Every message submitted, in order.</summary>
        public static readonly List<RawMessage> Log = new List<RawMessage>();

        protected RawMessage(Severity severity)
        {
            Severity = severity;
            Parameters = new List<MessageParameter>();
            Children = new List<RawMessage>();
        }

        public Severity Severity { get; private set; }

        public string ModuleName { get; protected set; }

        public int MainModuleNumber { get; protected set; }

        public int SubModuleNumber { get; protected set; }

        public int MessageCode { get; protected set; }

        public DialogFormat DialogFormat { get; protected set; }

        public List<MessageParameter> Parameters { get; private set; }

        public List<RawMessage> Children { get; private set; }

        protected void AddParameter(string value, string link = null)
        {
            Parameters.Add(new MessageParameter { Value = value, Link = link });
        }

        public void AddChild(RawMessage child)
        {
            Children.Add(child);
        }

        /// <summary>Writes the message to the output and keeps it in the log.</summary>
        public RawMessage Submit()
        {
            Console.WriteLine(this);
            Log.Add(this);
            return this;
        }

        /// <summary>Shows the message and asks Yes or No.</summary>
        public MessageHelper.DisplayedMessageAdapter Display()
        {
            DialogResult answer = MessageBox.Show(ToString(), ModuleName, MessageBoxButtons.YesNo);
            return new MessageHelper.DisplayedMessageAdapter(answer == DialogResult.Yes ? DialogResultCode.Yes : DialogResultCode.No);
        }

        public override string ToString()
        {
            string text = String.Format("{0} {1}/{2}/{3} {4}: {5}", Severity, MainModuleNumber, SubModuleNumber, MessageCode, GetType().Name,
                String.Join("; ", Parameters.Select(p => p.Value)));
            return text + String.Concat(Children.Select(c => Environment.NewLine + "  " + c));
        }
    }

    public static class MessageHelper
    {
        public class DisplayedMessageAdapter
        {
            public DisplayedMessageAdapter(DialogResultCode result)
            {
                DialogResult = result;
            }

            public DialogResultCode DialogResult { get; private set; }
        }
    }

    public static class MessageForwarder
    {
        public static string EncodeParameterLinkInfo(string kind, object value)
        {
            return kind + ":" + value;
        }
    }

    public static class EnvironmentManager
    {
        /// <summary>The kind of host application.</summary>
        public static string ApplicationType { get; set; } = "Stand-in host";

        /// <summary>The folder of the open project: the current folder.</summary>
        public static string ProjectRoot { get; set; } = Environment.CurrentDirectory;
    }

    public class HelpContext
    {
        public HelpContext(int mainModule, int subModule, int page)
        {
            Context = String.Format("{0}/{1} page {2}", mainModule, subModule, page);
        }

        public string Context { get; private set; }

        public void Show()
        {
            Console.WriteLine("Help: " + Context);
        }
    }

    public static class HelpManager
    {
        public static HelpContext CreateHelpContext(int mainModule, int subModule, int page)
        {
            return new HelpContext(mainModule, subModule, page);
        }
    }
}
