#region Using directives

using System;
using System.Globalization;
using System.Reflection;
using System.Text;

#endregion

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template
{
    /// <summary>
    /// Base class for the template output
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class IoHwTemplateCBase
    {
        #region Variables

        private StringBuilder generationEnvironmentField;

        private ToStringInstanceHelper toStringHelperField = new ToStringInstanceHelper();

        #endregion

        #region Properties

        /// <summary>
        /// The string builder that collects the generated output
        /// </summary>
        protected StringBuilder GenerationEnvironment
        {
            get
            {
                if (this.generationEnvironmentField == null)
                    this.generationEnvironmentField = new StringBuilder();
                return this.generationEnvironmentField;
            }
        }

        /// <summary>
        /// Helper to convert expression values to their invariant string representation
        /// </summary>
        public ToStringInstanceHelper ToStringHelper
        {
            get
            {
                return this.toStringHelperField;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Write text directly into the generated output
        /// </summary>
        public void Write(string textToAppend)
        {
            // A null or empty text, e.g. a missing argument description, writes nothing.
            if (string.IsNullOrEmpty(textToAppend))
                return;
            this.GenerationEnvironment.Append(textToAppend);
        }

        /// <summary>
        /// Write text directly into the generated output, followed by a line break
        /// </summary>
        public void WriteLine(string textToAppend)
        {
            this.Write(textToAppend);
            // The line break is "\r\n" like in the template text, not Environment.NewLine, so
            // the generated files have the same line endings on every platform.
            this.GenerationEnvironment.Append("\r\n");
        }

        #endregion

        #region ToString Helpers

        /// <summary>
        /// Utility class to produce culture-oriented representation of an object as a string.
        /// </summary>
        public class ToStringInstanceHelper
        {
            private IFormatProvider formatProviderField = CultureInfo.InvariantCulture;

            /// <summary>
            /// Converts the value with ToString(IFormatProvider) where the type has one, so that
            /// numbers and dates are written in InvariantCulture (0.5 gives "0.5").
            /// </summary>
            public string ToStringWithCulture(object objectToConvert)
            {
                if (objectToConvert == null)
                    throw new ArgumentNullException("objectToConvert");

                Type t = objectToConvert.GetType();
                MethodInfo method = t.GetMethod("ToString", new Type[] { typeof(IFormatProvider) });
                if (method == null)
                    return objectToConvert.ToString();
                return (string)method.Invoke(objectToConvert, new object[] { this.formatProviderField });
            }
        }

        #endregion
    }
}
