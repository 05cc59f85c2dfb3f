/*
 * Renders one C source file for an I/O hardware abstraction module from an IoHwTokens set: a
 * banner, an include guard, includes, module-level signal and counter variables, an init function,
 * one sampling function per configured sample runnable, and one server function per mapped
 * client-server signal, with an optional task-called function. TransformText writes every piece in
 * order and hands recurring fragments to AccessorCall, RunnableCommentBlock, OutputIndexVariable,
 * OutputScalingVariable and RunnableSignature. All of them share indentCount through Indent,
 * IncIndent and DecIndent, so each IncIndent around an emitted block needs a matching DecIndent
 * before that block's closing brace. The text collected in GenerationEnvironment is returned once
 * the last write is done.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template;

#endregion

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class IoHwTemplateC : IoHwTemplateCBase
    {
		#region Variables

        /// <summary>
        /// Nesting depth for emitted C lines. It starts at zero, is raised by IncIndent and lowered
        /// by DecIndent, and is read only through Indent.
        /// </summary>
        private int indentCount;

        #endregion

        #region Properties

        /// <summary>
        /// IoHwAb tokens
        /// </summary>
        public IoHwTokens Tokens { get; private set; }

        /// <summary>
        /// Indentation of generated code
        /// </summary>
        public string Indent
        {
            // Builds the prefix by appending one tab per level, so a depth of 2 gives "\t\t" and 0
            // gives the empty string. The prefix is rebuilt on every read, so a depth change shows
            // up on the very next written line.
            get
            {
                string indent = string.Empty;
                for (int i = 0; i < indentCount; i++)
                    indent += '\t';
                return indent;
            }
        }

        #endregion

        #region C'tor

        /// <summary>
        /// Stores the token set that TransformText reads throughout. Nothing is checked here, so a
        /// null token set only fails when generation first dereferences it.
        /// </summary>
        public IoHwTemplateC(IoHwTokens tokens)
        {
            Tokens = tokens;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Increase indentation
        /// </summary>
        private void IncIndent()
        {
            // Every later Indent read gets one more tab until a matching DecIndent.
            indentCount++;
        }

        /// <summary>
        /// Decrease indentation
        /// </summary>
        private void DecIndent()
        {
            // The depth is clamped at zero, so an extra DecIndent leaves it at zero instead of
            // making it negative.
            if (indentCount > 0)
                indentCount--;
        }

        #endregion

        #region Generator
        /// <summary>
        /// Create the template output
        /// </summary>
		public virtual string TransformText()
        {
			// Starts the banner with the system, ECU, configuration and code file names. Each
			// value goes through ToStringWithCulture. The generation line uses DateTime.Now, so
			// two runs over identical tokens differ in this line.
			this.Write("/**************************************************************************************************\\\r\n *** System              : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.System.Name));
			this.Write("\r\n *** ECU                 : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Ecu.Name));
			this.Write("\r\n *** Configuration       : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.EcuConfig.Name));
			this.Write("\r\n *** Codefile            : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name));
			this.Write(".c\r\n *** Generation date     : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(DateTime.Now));
			this.Write("\r\n ***\r\n *** SystemDesk          : ");
			// The tool version is written as four dot-separated parts in the order major, minor,
			// maintenance, build.
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionMajorNumber));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionMinorNumber));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionMaintenanceNumber));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionBuildNumber));
			// The guard symbol is the upper-cased module configuration name wrapped as _NAME_C_.
			// For example, a module named IoHwAb_Cfg yields _IOHWAB_CFG_C_.
			this.Write("\r\n *** Code generator      : IoHwAbPlugin\r\n\\**************************************************************************************************/\r\n#ifndef _");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name.ToUpper()));
			this.Write("_C_\r\n#define _");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name.ToUpper()));
			this.Write("_C_\r\n\r\n/*----------------------------------------------------------------------------*\\\r\n  INCLUDES\r\n\\*----------------------------------------------------------------------------*/\r\n");
            // The RTE header is included only when at least one signal is mapped, because only
            // mapped signals lead to Rte_Read_ or Rte_Write_ calls further down.
            if (Tokens.SignalMapping.Count > 0)
            {
            
			this.Write("#include \"");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.RteHeaderFileName));
			this.Write("\"\r\n");
            
            }
            
			// The module's own header, named after the module configuration, is included
			// unconditionally.
			this.Write("#include \"");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name));
			this.Write(".h\"\r\n\r\n/*----------------------------------------------------------------------------*\\\r\n  VARIABLES\r\n\\*----------------------------------------------------------------------------*/\r\n");
            // This count only decides whether the section comment is written. The declarations
            // themselves come from the loop that follows, which applies the same NeedsVariable
            // test.
            if (Tokens.SignalMapping.Count(m => m.Value.NeedsVariable) > 0)
            {
            
			this.Write("\r\n// indirect access to signals\r\n");
			
            }
            
            // Declares one module-level variable for each mapped signal whose NeedsVariable is
            // set. Signals without it get no global here.
            foreach (var signalAttr in Tokens.SignalMapping.Values) {
                if (signalAttr.NeedsVariable)
                {
                    // Scaled signals with PhyToIn scaling take their type from the scaling
                    // attributes. Every other signal, whether scaled the other way or not scaled,
                    // uses VariableType.
                    if (signalAttr.Scaling.IsUsed && signalAttr.Scaling.Direction == IoHwScalingAttributes.ScalingEnum.PhyToIn)
                    {
                        // With PhyToIn scaling, an output signal with a non-empty Operation is
                        // declared with the internal type. All other PhyToIn signals are declared
                        // with the physical type.
                        if (!string.IsNullOrEmpty(signalAttr.Operation) && signalAttr.Direction == EnumDirection.OUTPUT)
                        {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));

                        }
                        else
                        {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.PhyType));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));

                        }
                        // A positive ArrayElements adds the bound, so 4 gives name[4]. Zero or a
                        // negative value declares a scalar.
                        if (signalAttr.ArrayElements > 0)
                        {
                        
			this.Write("[");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("]");
			
                        }
                        
			// The trailing C comment names the signal and marks scaled declarations, which ties
			// each global back to its signal in the generated file.
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" (scaled) */\r\n");
			
                    }
                    else
                    {
                    
			// Unscaled path: the declaration type comes straight from VariableType.
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.VariableType));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
                        if (signalAttr.ArrayElements > 0)
                        {
                    
			this.Write("[");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("]");
			
                        }
                        
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
					
                    }
                }
            }

            // Group and signal counters are summed, so the section comment appears if either kind
            // exists. Group counters are declared before signal counters.
            if (Tokens.Groups.Count(g => g.Value.NeedsCounter) + Tokens.SignalMapping.Count(m => m.Value.NeedsCounter) > 0)
            {
            
			this.Write("\r\n// counters for down sampling\r\n");
			
            }
            // Each down-sampled group gets a global counter of its CounterType. The comment beside
            // it takes the name from the dictionary key, because the loop walks key/value pairs
            // and the counter fields come from the value.
            foreach (var kvp in Tokens.Groups)
            {
                var attr = kvp.Value;
                if (attr.NeedsCounter)
                {
            
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.CounterType));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Counter));
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(kvp.Key.GetName()));
			this.Write(" */\r\n");
			
                }
            }
            // Each down-sampled signal gets its own global counter, independent of any counter of
            // the group it belongs to.
            foreach (var signalAttr in Tokens.SignalMapping.Values)
            {
                if (signalAttr.NeedsCounter)
                {
            
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterType));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
			
                }
            }

			this.Write("\r\n/*----------------------------------------------------------------------------*\\\r\n  FUNCTION DEFINITIONS\r\n\\*----------------------------------------------------------------------------*/\r\n");
			
        	        // name and desc are declared here and reused by the sampling and server
        	        // sections below, which overwrite them for each function they emit.
        	        var name = "IoHwAb_Init";
                    var desc = "Initializes counter variables";
            RunnableCommentBlock(name, "void", desc);
            
			this.Write("void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(name));
			this.Write("(void)\r\n{\r\n");
			
                // Counters are reset only when InitNeeded is set; otherwise IoHwAb_Init is emitted
                // with an empty body. Each counter is assigned a C symbol formed by appending
                // _Init to its own name, so counter c_G1 is set to c_G1_Init. For the C to
                // compile, that symbol has to be defined outside this file.
                if (Tokens.InitNeeded)
                {
                    foreach (var group in Tokens.Groups.Values)
                    {
                        if (group.NeedsCounter)
                        {
            
			this.Write("\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(group.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(group.Counter));
			this.Write("_Init; \r\n");
			
                        }
                    }

                    // Signal counters are reset after group counters, in the same order in which
                    // they were declared above.
                    foreach (var signalAttr in Tokens.SignalMapping.Values)
                    {
                        if (signalAttr.NeedsCounter)
                        {
            
			this.Write("\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write("_Init; \r\n");
			
                        }
                    }
                }
                
			// The init body uses a literal tab instead of Indent, so its braces and lines do not
			// depend on indentCount.
			this.Write("}");
			this.Write("\r\n");
			
            // Emits one C function per configured sample runnable. If the list is empty, no
            // sampling function is written at all.
            if (Tokens.IoHwAb.IoHwAbSampleFunction.Count > 0)
            {
                foreach (var runnable in Tokens.IoHwAb.IoHwAbSampleFunction)
                {
                    // Raising the depth before the header keeps the body one tab deep. The header
                    // and the outer braces are written without Indent, so they stay at column
                    // zero.
                    IncIndent();
                    // name now holds the runnable name. Each group's MainFunctionName is compared
                    // with it to decide which groups this function samples.
                    name = runnable.GetName();
                    desc = runnable.Description;
                    RunnableCommentBlock(name, "void", desc);
                    
			this.Write("void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(name));
			this.Write("(void)\r\n{\r\n");
			
                    // First pass over the groups: declare local aux variables for the scaled
                    // signals of groups bound to this function. The same pass records the largest
                    // array bound, so that one shared loop index can be declared afterwards.
                    bool containsArrayOfElements = false;
                    int maxArrayElements = 0;
                    foreach (var group in Tokens.Groups.Keys)
                    {
                        var attr = Tokens.Groups[group];
                        if (name.Equals(attr.MainFunctionName))
                        {
                            foreach (var asset in attr.Signals)
                            {
                                // A group signal missing from SignalMapping is skipped without
                                // output. Client-server signals with Age zero are also skipped,
                                // because their sampling happens in their own server function
                                // further down.
                                if (Tokens.SignalMapping.ContainsKey(asset))
                                {
                                    var signalAttr = Tokens.SignalMapping[asset];
                                    if (asset is IClientServer && ((IClientServer)asset).Age == 0.0)
                                        continue;
                                    // Only scaled signals get a local aux variable, named
                                    // io_AuxVar_ plus the scaling's AuxVar.
                                    if (signalAttr.Scaling.IsUsed)
                                    {
                                        if (signalAttr.Scaling.Direction == IoHwScalingAttributes.ScalingEnum.PhyToIn)
                                        {
                                            // With PhyToIn scaling, an output with a non-empty
                                            // Operation gets the physical type and anything else
                                            // gets the internal type. This is the opposite pairing
                                            // to the global declared for the same case above, so
                                            // the aux variable and the signal variable hold the
                                            // two sides of the conversion.
                                            if (!string.IsNullOrEmpty(signalAttr.Operation) && signalAttr.Direction == EnumDirection.OUTPUT)
                                            {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.PhyType));
                                            }
                                            else
                                            {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
                                            }
                                            
			this.Write(" io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
                                            // Any array bound marks the index as needed and raises
                                            // the maximum. Arrays of 10 and 300 leave
                                            // maxArrayElements at 300.
                                            if (signalAttr.ArrayElements > 0)
                                            {
                                                containsArrayOfElements = true;
                                                maxArrayElements = Math.Max(maxArrayElements, signalAttr.ArrayElements);
                                            
			this.Write("[");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("]");
			
                                            }
                                        
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");

                                        }
                                        else
                                        {
                    
			// Scaling in the other direction always declares the aux variable with the physical
			// type.
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.PhyType));
			this.Write(" io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
                                            if (signalAttr.ArrayElements > 0)
                                            {
                                                containsArrayOfElements = true;
                                                maxArrayElements = Math.Max(maxArrayElements, signalAttr.ArrayElements);
                                            
			this.Write("[");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("]");
			
                                            }
                                        
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" (scaled) */\r\n");

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The index type is the smallest unsigned type that holds the largest bound:
                    // up to 255 gives uint8, up to 65535 gives uint16, and anything above gives
                    // uint32. With bounds 10 and 300, 300 exceeds byte.MaxValue but not
                    // ushort.MaxValue, so a uint16 index is declared.
                    if (containsArrayOfElements)
                    {
                        var indexType = "uint8";
                        if (maxArrayElements > byte.MaxValue)
                        {
                            indexType = "uint16";
                            if (maxArrayElements > ushort.MaxValue)
                            {
                                indexType = "uint32";
                            }
                        }
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(indexType));
			this.Write(" index;\r\n");
			
                    }

                    // Second pass over the groups writes the sampling code. Groups bound to
                    // another function, or with OnlyContainsDirectAccessCs set, produce nothing
                    // here.
                    foreach (var group in Tokens.Groups.Keys)
                    {
                        var attr = Tokens.Groups[group];
                        if (!name.Equals(attr.MainFunctionName) || attr.OnlyContainsDirectAccessCs)
                            continue;
                        
			this.Write("\t\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("/* sampling group ");
			this.Write(this.ToStringHelper.ToStringWithCulture(group.GetName()));
			this.Write(" */\r\n");
			
                            // For down-sampling a whole group, the emitted C decrements the group
                            // counter and runs the group only when the counter reaches zero. The
                            // brace opened here is closed after Io_Group_Exit_, where the counter
                            // is reloaded with CounterInitValue. With an init value of 5, the
                            // group runs on every fifth call.
                            if (attr.NeedsCounter)
                            {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Counter));
			this.Write(" - 1;\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("if (");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Counter));
			this.Write(" == 0)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                // Deepens the guarded block. The matching DecIndent sits in the
                                // NeedsCounter branch after the exit call.
                                this.IncIndent();
                            }

                    
			// Io_Group_Entry_ and Io_Group_Exit_ bracket every signal access of the group. For a
			// down-sampled group both calls lie inside the counter block, so both are skipped
			// together on non-sampling calls.
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Io_Group_Entry_");
			this.Write(this.ToStringHelper.ToStringWithCulture(group.GetName()));
			this.Write("();\r\n\t\r\n");
			
                        foreach (var asset in attr.Signals)
                        {
                            if (Tokens.SignalMapping.ContainsKey(asset))
                            {
                                var signalAttr = Tokens.SignalMapping[asset];
                                // For sender-receiver signals, inputs are read from hardware and
                                // written to the RTE, and outputs are read from the RTE and
                                // written to hardware.
                                if (asset is ISenderReceiver)
                                {
                                    var sr = asset as ISenderReceiver;
                                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("/* sample signal ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
			
                                    // A per-signal counter wraps this signal in its own
                                    // down-sampling block, nested inside the group's block when
                                    // the group is down-sampled too.
                                    if (signalAttr.NeedsCounter)
                                    {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" - 1;\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("if (");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" == 0)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                        this.IncIndent();
                                    }
                                    // The direction is wrapped in a nullable only to fit
                                    // AccessorCall's parameter. It is built from a value here, so
                                    // AccessorCall never takes its early return.
                                    var direction = new Nullable<EnumDirection>(sr.Direction);
                                    if (sr.Direction == EnumDirection.INPUT)
                                    {
                                        // Scaled input: hardware is read into the aux variable,
                                        // then converted into the signal variable with
                                        // ConvertPToI_ and the type suffix, using the scaling
                                        // factor and offset.
                                        if (signalAttr.Scaling.IsUsed)
                                        {
                                            this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                            // Arrays are converted element by element in an
                                            // emitted loop over the shared index. Scalars take a
                                            // single assignment.
                                            if (signalAttr.ArrayElements > 0)
                                            {
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                                    this.IncIndent();
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index] = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                    this.DecIndent();
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                            }
                                            else
                                            {
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(" = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                            }
                                            
			// The converted signal variable, not the aux variable, is what is passed to Rte_Write_
			// with the port and data element names.
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Rte_Write_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Port));
			this.Write("_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.DataElement));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(");\r\n");
			
                                        }
                                        else
                                        {
                                            // Unscaled input: hardware is read straight into the
                                            // signal variable, which is then written to the RTE.
                                            this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Rte_Write_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Port));
			this.Write("_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.DataElement));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(");\r\n");
			
                                        }
                                    }
                                    else
                                    {
                                        // Scaled output: the RTE value is read into the aux
                                        // variable, converted with ConvertIToP_ into the signal
                                        // variable, and the signal variable is then handed to the
                                        // hardware accessor.
                                        if (signalAttr.Scaling.IsUsed)
                                        {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Rte_Read_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Port));
			this.Write("_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.DataElement));
			this.Write("(");
			
                                                // A scalar is passed by address. An array is passed
                                                // by name, since a C array name already yields a
                                                // pointer to its first element.
                                                if (signalAttr.ArrayElements == 0)
                                                {
                                                    
			this.Write("&");
			
                                                }
                                                
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(");\r\n");
			
                                            if (signalAttr.ArrayElements > 0)
                                            {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                                    this.IncIndent();
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index] = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                    this.DecIndent();
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                                }
                                                else
                                                {
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(" = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                }
                                                
                                            // The hardware write happens only after the
                                            // conversion, so it sees the converted value.
                                            this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                        }
                                        else
                                        {
					
			// Unscaled output: the RTE value lands directly in the signal variable, which is then
			// handed to the hardware accessor.
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Rte_Read_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Port));
			this.Write("_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.DataElement));
			this.Write("(");
			
                                            if (signalAttr.ArrayElements == 0)
                                            {
                                                
			this.Write("&");
			
                                            }
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(");\r\n");
			
                                            this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                        }
                                    }

                                    // Closes the per-signal block by reloading the counter with
                                    // CounterInitValue inside the guarded code. The depth is
                                    // lowered before the brace is written, so the brace lines up
                                    // with its if.
                                    if (signalAttr.NeedsCounter)
                                    {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterInitValue));
			this.Write(";\r\n");
			
                                        this.DecIndent();
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                    }
                    
			this.Write("\t\r\n");
			
                                }
                                // Client-server signals are sampled here only when their Age is
                                // non-zero; zero-Age ones are handled entirely by their server
                                // function. No RTE call is emitted in this branch, so the value
                                // only moves between hardware and the signal variable.
                                if (asset is IClientServer)
                                {
                                    var cs = asset as IClientServer;
                                    if (cs.Age != 0.0)
                                    {
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("/* sample signal ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
			
                                        // This per-signal down-sampling block works the same way
                                        // as the sender-receiver one above: decrement, test for
                                        // zero, and reload with CounterInitValue at the end.
                                        if (signalAttr.NeedsCounter)
                                        {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" - 1;\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("if (");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" == 0)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                            this.IncIndent();
                                        }

                                        var direction = new Nullable<EnumDirection>(cs.Direction);
                                        if (cs.Direction == EnumDirection.INPUT)
                                        {
                                            // Scaled client-server input: hardware is read into
                                            // the aux variable, then converted with ConvertPToI_
                                            // into the signal variable.
                                            if (signalAttr.Scaling.IsUsed)
                                            {
                                                this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                                if (signalAttr.ArrayElements > 0)
                                                {
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                                        this.IncIndent();
                                                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index] = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                        this.DecIndent();
                                                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                                }
                                                else
                                                {
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(" = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                }
                                            }
                                            else
                                            {
                                                this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                            }
                                        }
                                        else
                                        {
                                            // Scaled client-server output runs the conversion the
                                            // other way. The signal variable is converted with
                                            // ConvertIToP_ into the aux variable, and the aux
                                            // variable is what reaches the hardware.
                                            if (signalAttr.Scaling.IsUsed)
                                            {
                                                if (signalAttr.ArrayElements > 0)
                                                {
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                                        this.IncIndent();
                                                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index] = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                        this.DecIndent();
                                                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                                }
                                                else
                                                {
                                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(" = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                                }
                                                // The accessor is called after the conversion, so
                                                // hardware receives the converted aux value.
                                                this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                            }
                                            else
                                            {
                                                // Unscaled client-server output writes the signal
                                                // variable directly.
                                                this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                            }
                                        }

                                        if (signalAttr.NeedsCounter)
                                        {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterInitValue));
			this.Write(";\r\n");
			
                                            this.DecIndent();
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                        }
                                        
			// A blank line separates consecutive client-server signals in the emitted code.
			this.Write("\r\n");
			
                                    }
                                }
                            }
                        }

                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Io_Group_Exit_");
			this.Write(this.ToStringHelper.ToStringWithCulture(group.GetName()));
			this.Write("();\r\n");
			
                        // Reloads and closes the group counter block opened before
                        // Io_Group_Entry_. This DecIndent pairs with the IncIndent written after
                        // the group's if.
                        if (attr.NeedsCounter)
                        {
                    
			this.Write("\t\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.CounterInitValue));
			this.Write(";\r\n");
			
                            this.DecIndent();
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                        }
                    }
                
			// Closes the runnable body at column zero, then drops the depth raised at the top of
			// the loop, so the next runnable starts from the same level.
			this.Write("}\r\n");
			
                    this.DecIndent();
                }
            }

			this.Write("\r\n\r\n");
			

            // Emits one server function for each client-server signal found in SignalMapping;
            // unmapped ones produce nothing. The names derive from the signal, so a signal S gives
            // IoHwAb_S for the server, IoHwAb_Task_S for the task and Func_S for the task-called
            // function.
            foreach (var cs in Tokens.IoHwAb.IoHwAbSignal.ClientServer)
            {
                if (Tokens.SignalMapping.ContainsKey(cs))
                {
                    var signalAttr = Tokens.SignalMapping[cs];
                    var serverName = "IoHwAb_" + cs.GetName();
                    var taskName = "IoHwAb_Task_" + cs.GetName();
                    var runnableName = "Func_" + cs.GetName();
                    desc = "Server runnable for signal " + cs.GetName();
                    // The signal's Arguments feed both the parameter table of the comment block
                    // and, through RunnableSignature, the C parameter list.
                    RunnableCommentBlock(serverName, "void", desc, signalAttr.Arguments);
                    
			this.Write("void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(serverName));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(RunnableSignature(signalAttr.Arguments)));
			this.Write(")\r\n{\r\n");
			
                    // The server body is one level deep. The matching DecIndent comes right before
                    // its closing brace.
                    IncIndent();
                    // The shared index is declared only for array signals; OutputIndexVariable
                    // itself also writes nothing for a bound of zero.
                    if (signalAttr.ArrayElements > 0)
                    {
                        OutputIndexVariable(signalAttr.ArrayElements);
                    }

                    // Math.Abs(Age) < double.Epsilon holds only for an Age of zero, because
                    // double.Epsilon is the smallest positive double. The aux variable is declared
                    // here only when this function samples the signal itself, which means zero Age
                    // and no task function.
                    if (!signalAttr.GenerateTaskFunc && Math.Abs(cs.Age) < double.Epsilon)
                    {
                        OutputScalingVariable(signalAttr);
                    }

                    // For outputs, the first argument's value is copied into the signal variable
                    // before any hardware access, so the sampling below writes the caller's value.
                    // ElementAt(0) throws when Arguments is empty.
                    if (cs.Direction == EnumDirection.OUTPUT)
                    {
                        if (signalAttr.ArrayElements > 0)
                        {
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                IncIndent();
                                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index] = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Arguments.ElementAt(0).Name));
			this.Write("[index];\r\n");
			
                                DecIndent();
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                        }
                        else
                        {
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Arguments.ElementAt(0).Name));
			this.Write(";\r\n\r\n");
			
                        }
                    }

                    // With zero Age the server either activates the task, leaving the sampling to
                    // the task-called function, or samples the signal inline between its group's
                    // entry and exit calls. With a non-zero Age it only moves data between the
                    // argument and the signal variable, and the sampling functions do the hardware
                    // access.
                    if (Math.Abs(cs.Age) < double.Epsilon)
                    {
                        if (signalAttr.GenerateTaskFunc)
                        {
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("/* activate task */\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			// The task name built above, IoHwAb_Task_ plus the signal name, is passed to
			// ActivateTask. The task body itself comes from the Func_ function generated further
			// down.
			this.Write("ActivateTask(");
			this.Write(this.ToStringHelper.ToStringWithCulture(taskName));
			this.Write(");\r\n");
			
                        }
                        else
                        {
                            
			// The inline path uses the group of the signal itself, taken from signalAttr.Group
			// rather than from a group loop.
			this.Write("\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Io_Group_Entry_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Group.GetName()));
			this.Write("();\r\n\r\n");
			
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("/* sample signal ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
			
                            if (signalAttr.NeedsCounter)
                            {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" - 1;\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("if (");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" == 0)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                IncIndent();
                            }

                            // From here the inline sampling follows the same direction and scaling
                            // cases as the client-server branch of the sampling functions.
                            var direction = new Nullable<EnumDirection>(cs.Direction);
                            if (cs.Direction == EnumDirection.INPUT)
                            {
                                if (signalAttr.Scaling.IsUsed)
                                {
                                    this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                    if (signalAttr.ArrayElements > 0)
                                    {
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                            IncIndent();
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index] = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                            DecIndent();
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                        }
                                        else
                                        {
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(" = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                        }
                                    }
                                    else
                                    {
                                        this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                    }
                                }
                                else
                                {
                                    if (signalAttr.Scaling.IsUsed)
                                    {
                                        if (signalAttr.ArrayElements > 0)
                                        {
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                            IncIndent();
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index] = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                            DecIndent();
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                        }
                                        else
                                        {
                                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(" = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                        }
                                        this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                    }
                                    else
                                    {
                                        this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                    }
                                }

                                // Reloads and closes the per-signal counter block. It pairs with
                                // the IncIndent in the NeedsCounter branch above.
                                if (signalAttr.NeedsCounter)
                                {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterInitValue));
			this.Write(";\r\n");
			
                                    DecIndent();
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                }
                            
			this.Write("\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Io_Group_Exit_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Group.GetName()));
			this.Write("();\r\n");
			
                        }
                    }

                    // For inputs, the sampled signal variable is returned through the first
                    // argument. Arrays are copied element by element, and a scalar is stored
                    // through the pointer, which matches the * that RunnableSignature adds for
                    // reference parameters.
                    if (cs.Direction == EnumDirection.INPUT)
                    {
                        if (signalAttr.ArrayElements > 0)
                        {
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                            IncIndent();
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Arguments.ElementAt(0).Name));
			this.Write("[index] = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index];\r\n");
			
                            DecIndent();
                            
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                        }
                        else
                        {
                        
			this.Write("\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("*");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Arguments.ElementAt(0).Name));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(";\r\n");
		
                        }
                    }

                    // Drops the depth raised after the server header, so the closing brace lands
                    // at column zero.
                    DecIndent();
                
			this.Write("}\r\n\r\n");
			

                    // The task-called function is generated in exactly the case where the server
                    // activates the task: zero Age with GenerateTaskFunc set.
                    if (signalAttr.GenerateTaskFunc && Math.Abs(cs.Age) < double.Epsilon)
                    {
                        desc = string.Format("Called by task {0}", taskName);
                        RunnableCommentBlock(runnableName, "void", desc);
                        
			this.Write("void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(runnableName));
			this.Write("(void)\r\n{\r\n");
			
                        IncIndent();
                        // The index is declared only when scaling is used, because only the scaled
                        // paths below emit index loops. OutputScalingVariable then declares the
                        // aux variable, again only for scaled signals.
                        if (signalAttr.Scaling.IsUsed)
                        {
                            OutputIndexVariable(signalAttr.ArrayElements);
                        }

                        OutputScalingVariable(signalAttr);
                        
			// The body repeats the server's inline sampling: entry call, optional per-signal
			// counter, hardware access with conversion, counter reload, then exit call.
			this.Write("\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Io_Group_Entry_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Group.GetName()));
			this.Write("();\r\n\r\n");
			
                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("/* sample signal ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
			
                        if (signalAttr.NeedsCounter)
                        {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" - 1;\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("if (");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" == 0)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                            IncIndent();
                        }

                        var direction = new Nullable<EnumDirection>(cs.Direction);
                        if (cs.Direction == EnumDirection.INPUT)
                        {
                            if (signalAttr.Scaling.IsUsed)
                            {
                                this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                if (signalAttr.ArrayElements > 0)
                                {
                                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                        IncIndent();
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index] = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                        DecIndent();
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                    }
                                    else
                                    {
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(" = ConvertPToI_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                    }
                                }
                                else
                                {
                                    this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                }
                            }
                            else
                            {
                                if (signalAttr.Scaling.IsUsed)
                                {
                                    if (signalAttr.ArrayElements > 0)
                                    {
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("for (index = 0; index < ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.ArrayElements));
			this.Write("; index++)\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("{\r\n");
			
                                        IncIndent();
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write("[index] = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write("[index], ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                        DecIndent();
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                                    }
                                    else
                                    {
                                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.AuxVar));
			this.Write(" = ConvertIToP_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.InType));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Variable));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Factor));
			this.Write(", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Scaling.Offset));
			this.Write(");\r\n");
			
                                    }
                                    this.AccessorCall(signalAttr, direction, "io_AuxVar_" + signalAttr.Scaling.AuxVar);
                                }
                                else
                                {
                                    this.AccessorCall(signalAttr, direction, signalAttr.Variable);
                                }
                            }

                            if (signalAttr.NeedsCounter)
                            {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterInitValue));
			this.Write(";\r\n");
			
                                DecIndent();
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("}\r\n");
			
                            }
                        
			this.Write("\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Io_Group_Exit_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Group.GetName()));
			this.Write("();\r\n");
			
                        // Pairs with the IncIndent after this function's header.
                        DecIndent();
                    
			this.Write("}\r\n\r\n");
			
                    }
                }
            }
            
			// Ends the file with the closing #endif and the end-of-file banner.
			this.Write("\r\n#endif/*_");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.AtomicSwc.Name.ToUpper()));
			this.Write("_C_*/\r\n/*----------------------------------------------------------------------------*\\\r\n END OF FILE\r\n\\*----------------------------------------------------------------------------*/\r\n");
			// Everything written by TransformText and its helpers is collected in
			// GenerationEnvironment and returned as one string.
			return this.GenerationEnvironment.ToString();
		}

        /// <summary>
        /// Insert a function call for signal
        /// </summary>
        /// <param name="attr">Signal attributes</param>
        /// <param name="direction">Direction</param>
        /// <param name="variableName">Name of variable</param>
        private void AccessorCall(IoHwSignalAttributes attr, Nullable<EnumDirection> direction, string variableName)
        {
            // A null direction means no hardware access line is written at all.
            if (!direction.HasValue)
                return;

            // Only the Dio and Scalexio port types produce a call. Any other SignalPortType leaves
            // no line in the output.
            switch (attr.SignalPortType)
            {
                case IoHwSignalAttributes.SignalPortTypeEnum.Dio:
                    // A Dio read passes the variable's address so the read function can fill it,
                    // for example Dio_Read_<Signal>(&io_AuxVar_X). A Dio write passes the value
                    // itself.
                    if (direction.Value == EnumDirection.INPUT)
                    {
                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Dio_Read_");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Signal));
			this.Write("(&");
			this.Write(this.ToStringHelper.ToStringWithCulture(variableName));
			this.Write(");\r\n");
			
                    }
                    else
                    {
                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write("Dio_Write_");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Signal));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(variableName));
			this.Write(");\r\n");
			
                    }
                    break;
                // Scalexio signals go through the configured AccessorFunction in both directions.
                // The address operator is added only for scalars, because an array name already
                // acts as a pointer.
                case IoHwSignalAttributes.SignalPortTypeEnum.Scalexio:
                    if (attr.ArrayElements > 0)
                    {
                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.AccessorFunction));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(variableName));
			this.Write(");\r\n");
			
                    }
                    else
                    {
                        
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.AccessorFunction));
			this.Write("(&");
			this.Write(this.ToStringHelper.ToStringWithCulture(variableName));
			this.Write(");\r\n");
			
                    }
                    break;
            }
        }

        /// <summary>
        /// Build runnable description block
        /// </summary>
        /// <param name="name">Runnable name</param>
        /// <param name="returns">Return type of runnable</param>
        /// <param name="desc">Description text</param>
        /// <param name="args">Arguments of runnables</param>
        private void RunnableCommentBlock(string name, string returns = "void", string desc = "", IEnumerable<ParameterAttribute> args = null)
        {
            
			// Writes the fixed comment banner with the function name. The description section
			// appears only for a non-empty desc.
			this.Write("\r\n/*************************************************************************************************\\\r\n ***  FUNCTION:\r\n ***      ");
			this.Write(this.ToStringHelper.ToStringWithCulture(name));
			this.Write("\r\n ***\r\n");
			
            if (!string.IsNullOrEmpty(desc))
            {
                
			this.Write(" ***  DESCRIPTION:\r\n ***      ");
			this.Write(this.ToStringHelper.ToStringWithCulture(desc));
			this.Write("\r\n ***\r\n");
			
            }
            
			// The parameter table header is written even when there are no arguments, so every
			// generated function gets the same banner layout.
			this.Write(" ***  PARAMETERS:\r\n ***      Type               Name                Description\r\n ***      ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ \r\n");
			
            // args.Count() enumerates the sequence once before the foreach enumerates it again. A
            // null or empty sequence writes no rows.
            if (args != null && args.Count() > 0)
            {
                foreach (var arg in args)
                {
                    
			this.Write(" ***      ");

                    // Reference arguments get a * after the type, so uint8 with Reference shows as
                    // uint8*.
                    string type = arg.Type;
                    if (arg.Reference)
                        type += "*";
                    
			// The type is padded to 19 characters and the name to 20 so the columns line up under
			// the header; "uint8*" gains 13 spaces. PadRight never truncates, so a longer value
			// pushes the next column to the right.
			this.Write(this.ToStringHelper.ToStringWithCulture(type.PadRight(19)));
			this.Write(this.ToStringHelper.ToStringWithCulture(arg.Name.PadRight(20)));
			// The description ends the row through WriteLine rather than Write.
			this.WriteLine(arg.Description);
                }
            }
            
			// returns is written as given. Every call in this class passes void.
			this.Write(" ***\r\n ***  RETURNS:\r\n ***      ");
			this.Write(this.ToStringHelper.ToStringWithCulture(returns));
			this.Write("\r\n ***\r\n\\*************************************************************************************************/\r\n");
        }

        /// <summary>
        /// Declares the loop variable named index that the emitted for loops use, picking the
        /// smallest unsigned type that holds the bound. A bound of 200 gives uint8, 1000 gives
        /// uint16 and 70000 gives uint32. A bound of zero or below writes nothing.
        /// </summary>
        private void OutputIndexVariable(int elements)
        {
            if (elements > 0)
            {
                var indexType = "uint8";
                if (elements > byte.MaxValue)
                {
                    indexType = "uint16";
                    if (elements > ushort.MaxValue)
                    {
                        indexType = "uint32";
                    }
                }
                
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(indexType));
			this.Write(" index;\r\n\r\n");
			
            }
        }

        /// <summary>
        /// Declares the local aux variable of a scaled signal and writes nothing for an unscaled
        /// one. The physical type is used for PhyToIn outputs and for the other scaling direction.
        /// PhyToIn inputs get the internal type, and unlike the sampling functions, the Operation
        /// is not consulted here.
        /// </summary>
        private void OutputScalingVariable(IoHwSignalAttributes attr)
        {
            if (attr.Scaling.IsUsed)
            {
                if (attr.Scaling.Direction == IoHwScalingAttributes.ScalingEnum.PhyToIn)
                {
                    if (attr.Direction == EnumDirection.OUTPUT)
                    {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Scaling.PhyType));
                    }
                    else
                    {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Scaling.InType));
                    }
                    
			this.Write(" io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Scaling.AuxVar));
                    // A positive ArrayElements adds the bound, so 8 gives io_AuxVar_X[8]. The
                    // declaration's comment marks it as scaled.
                    if (attr.ArrayElements > 0)
                    {
                        
			this.Write("[");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.ArrayElements));
			this.Write("]");
			
                    }
                    
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Signal));
			this.Write(" (scaled) */\r\n");
			

                }
                else
                {
                    
			this.Write(this.ToStringHelper.ToStringWithCulture(Indent));
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Scaling.PhyType));
			this.Write(" io_AuxVar_");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Scaling.AuxVar));
                    if (attr.ArrayElements > 0)
                    {
                        
			this.Write("[");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.ArrayElements));
			this.Write("]");
			
                    }
                    
			this.Write(";\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Signal));
			this.Write(" (scaled) */\r\n");
			
                }
            }
        }

        /// <summary>
        /// Runnable func signature
        /// </summary>
        /// <param name="args">Arguments</param>
        /// <returns>String of runnable arguments</returns>
        protected string RunnableSignature(IEnumerable<ParameterAttribute> args = null)
        {
            // A null or empty argument list gives "void", which is how C declares a function
            // without parameters.
            if (args == null || args.Count() == 0) return "void";

            var signature = string.Empty;
            // Arguments are joined with ", " in their given order. The const keyword is written
            // only for reference arguments, and references get * before the name. A value uint8
            // mode followed by a const reference uint16 buf yields "uint8 mode, const uint16
            // *buf".
            foreach (var arg in args)
            {
                var reference = string.Empty;
                if (signature.Length > 0) signature += ", ";
                if (arg.Const && arg.Reference) signature += "const ";
                if (arg.Reference) reference = "*";
                
                signature += arg.Type + " " + reference + arg.Name;
            }
            return signature;
        }
        
        #endregion
    }
}
