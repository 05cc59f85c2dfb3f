/*
 * Renders the C header of one IoHwAb module configuration as text and returns it. All data comes
 * from the IoHwTokens handed to the constructor, and TransformText appends to
 * GenerationEnvironment in a fixed order: banner, include guard, includes, defines (counter start
 * values, scaling macros, group entry and exit macros, device accessors, task ids), then function
 * declarations. The list of already declared functions is filled by the group section and read
 * again by the Scalexio accessor section, so those two sections must stay in this order. Values go
 * through ToStringWithCulture, so numbers are written in InvariantCulture.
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
    public class IoHwTemplateH : IoHwTemplateC
    {
        #region C'tor

        public IoHwTemplateH(IoHwTokens tokens)
            : base(tokens)
        {
        }

        #endregion

        #region Generator
        /// <summary>
        /// Create the template output
        /// </summary>
		public override string TransformText()
        {
			this.Write("/**************************************************************************************************\\\r\n *** System              : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.System.Name));
			this.Write("\r\n *** ECU                 : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Ecu.Name));
			this.Write("\r\n *** Configuration       : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.EcuConfig.Name));
			this.Write("\r\n *** Codefile            : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name));
			this.Write(".h\r\n *** Generation date     : ");
			// DateTime.Now is formatted with InvariantCulture here, so the banner changes on every
			// run even when the configuration is the same.
			this.Write(this.ToStringHelper.ToStringWithCulture(DateTime.Now));
			this.Write("\r\n ***\r\n *** SystemDesk          : ");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionMajorNumber));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionMinorNumber));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionMaintenanceNumber));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.Application.VersionBuildNumber));
			this.Write("\r\n *** Code generator      : IoHwAbPlugin\r\n\\**************************************************************************************************/\r\n#ifndef _");
			// The guard symbol is the upper-cased module configuration name between "_" and "_H_",
			// so "IoHwAb" gives _IOHWAB_H_. The same expression is used again for the #define and
			// for the closing comment, so all three match.
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name.ToUpper()));
			this.Write("_H_\r\n#define _");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name.ToUpper()));
			this.Write("_H_\r\n\r\n/*----------------------------------------------------------------------------*\\\r\n  INCLUDES\r\n\\*----------------------------------------------------------------------------*/\r\n#include \"Std_Types.h\"\r\n");
            // The Dio header is needed only for the Dio_ReadChannel and Dio_WriteChannel calls of
            // the Dio accessor macros below.
            if (Tokens.SignalMapping.Values.Any(m => m.SignalPortType == IoHwSignalAttributes.SignalPortTypeEnum.Dio))
            {
            
			this.Write("#include \"Dio.h\"\r\n");
            
            }
            
			this.Write("\r\n/*----------------------------------------------------------------------------*\\\r\n  DEFINES\r\n\\*----------------------------------------------------------------------------*/\r\n");
            // The IoHwAb_Init function of the code file assigns <Counter>_Init to every counter,
            // so each counter gets its start value here.
            if (Tokens.Groups.Count(g => g.Value.NeedsCounter) + Tokens.SignalMapping.Count(m => m.Value.NeedsCounter) > 0)
            {
            
			this.Write("\r\n// initial values of the counters for down sampling\r\n");
			
            }
            // Groups come first, then signals; each counter is named by its Counter attribute and
            // gets a trailing comment with the group's short name.
            foreach (var kvp in Tokens.Groups)
            {
                var attr = kvp.Value;
                if (attr.NeedsCounter)
                {
            
			this.Write("#define ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.Counter));
			this.Write("_Init ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.CounterInitValue));
			this.Write("\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(kvp.Key.GetName()));
			this.Write(" */\r\n");
			
                }
            }
            // Same layout as for groups, but the trailing comment holds the signal name instead of
            // a container name.
            foreach (var signalAttr in Tokens.SignalMapping.Values)
            {
                if (signalAttr.NeedsCounter)
                {
            
			this.Write("#define ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Counter));
			this.Write("_Init ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterInitValue));
			this.Write("\t\t/* ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write(" */\r\n");
			
                }
            }

            // The code file converts input signals with ConvertPToI and output signals with
            // ConvertIToP, named after the internal type; the code generator collects one scaling
            // per direction and type.
            if (Tokens.Scalings.Count > 0)
            {
            
			this.Write("\r\n// linear scalings\r\n");
			
            }
            foreach (var scaling in Tokens.Scalings)
            {
            
			this.Write("#define ");
			// The macro name is chosen by direction and input type, so a PhyToIn scaling with
			// InType "uint16" gives ConvertPToI_uint16(value, factor, offset). Every argument is
			// parenthesized in the expansion, so an expression passed as value is cast as a whole
			// before the multiplication.
			this.Write(this.ToStringHelper.ToStringWithCulture(scaling.Direction == IoHwScalingAttributes.ScalingEnum.PhyToIn ? "ConvertPToI_" : "ConvertIToP_"));
			this.Write(this.ToStringHelper.ToStringWithCulture(scaling.InType));
			this.Write("(value, factor, offset) ((float64)(value) * (factor) + (offset))\r\n");
			
            }

            // Groups with data access points enclose their accesses in the entry and exit
            // functions of their DAP group. All other groups need no bracket, and the macros
            // expand to nothing.
            if (Tokens.Groups.Count > 0)
            {
            
			this.Write("\r\n// entry and exit of the signal groups\r\n");
			
            }
            // This list is shared with the Scalexio case of the device access section below, so a
            // function used both as a group bracket and as an accessor is declared only once.
            var declared = new List<string>();
            foreach (var kvp in Tokens.Groups)
            {
                var attr = kvp.Value;
                if (attr.UsesAccessPoints)
                {
                    // Several groups may share the functions of one DAP group, so each function
                    // is declared once.
                    foreach (var function in new[] { attr.EntryFunction, attr.ExitFunction })
                    {
                        if (!declared.Contains(function))
                        {
                            declared.Add(function);
            
			this.Write("extern void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(function));
			this.Write("(void);\r\n");
			
                        }
                    }
            
			this.Write("#define Io_Group_Entry_");
			this.Write(this.ToStringHelper.ToStringWithCulture(kvp.Key.GetName()));
			this.Write("() ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.EntryFunction));
			this.Write("()\r\n#define Io_Group_Exit_");
			this.Write(this.ToStringHelper.ToStringWithCulture(kvp.Key.GetName()));
			this.Write("() ");
			this.Write(this.ToStringHelper.ToStringWithCulture(attr.ExitFunction));
			this.Write("()\r\n");
			
                }
                else
                {
            
			// Empty macros keep the call sites in the code file the same for every group, whether
			// or not it has data access points.
			this.Write("#define Io_Group_Entry_");
			this.Write(this.ToStringHelper.ToStringWithCulture(kvp.Key.GetName()));
			this.Write("()\r\n#define Io_Group_Exit_");
			this.Write(this.ToStringHelper.ToStringWithCulture(kvp.Key.GetName()));
			this.Write("()\r\n");
			
                }
            }

            // The heading is written only when at least one signal is mapped.
            if (Tokens.SignalMapping.Count > 0)
            {
            
			this.Write("\r\n// device access of the signals\r\n");
			
            }
            foreach (var kvp in Tokens.SignalMapping)
            {
                var signalAttr = kvp.Value;
                // Only Dio and Scalexio ports produce lines here; any other port type writes
                // nothing in this section.
                switch (signalAttr.SignalPortType)
                {
                    case IoHwSignalAttributes.SignalPortTypeEnum.Dio:
                        // The symbolic name of a Dio channel is the short name of its container.
                        // It is defined with the channel id unless Dio.h already defines it.
                        var sr = kvp.Key as ISenderReceiver;
                        // A key that is not an ISenderReceiver is cast to IClientServer, so the
                        // mapping may hold only these two kinds of container.
                        var signalPort = sr != null ? sr.SignalPort : ((IClientServer)kvp.Key).SignalPort;
                        var channel = Tokens.IoHwAb.GetReferenceTarget(signalPort) as IDioChannel;
                        var channelName = channel.GetName();
            
			this.Write("#ifndef ");
			this.Write(this.ToStringHelper.ToStringWithCulture(channelName));
			this.Write("\r\n#define ");
			this.Write(this.ToStringHelper.ToStringWithCulture(channelName));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(channel.DioChannelId));
			this.Write("\r\n#endif\r\n");
			
                        // The code file reads a Dio signal through its address and writes it by
                        // value.
                        if (signalAttr.Direction == EnumDirection.INPUT)
                        {
            
			// With signal "Sw1" on channel "Ch0" this gives "#define Dio_Read_Sw1(ptr) (*(ptr) =
			// (Dio_ReadChannel(Ch0) == STD_HIGH))", which stores a boolean through the pointer.
			// Every direction other than INPUT takes the write branch.
			this.Write("#define Dio_Read_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write("(ptr) (*(ptr) = (Dio_ReadChannel(");
			this.Write(this.ToStringHelper.ToStringWithCulture(channelName));
			this.Write(") == STD_HIGH))\r\n");
			
                        }
                        else
                        {
            
			this.Write("#define Dio_Write_");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.Signal));
			this.Write("(value) Dio_WriteChannel(");
			this.Write(this.ToStringHelper.ToStringWithCulture(channelName));
			this.Write(", (value) ? STD_HIGH : STD_LOW)\r\n");
			
                        }
                        break;
                    case IoHwSignalAttributes.SignalPortTypeEnum.Scalexio:
                        // DAP accessors take a pointer for both directions, as the code file
                        // passes scalars by address and arrays by name.
                        if (!declared.Contains(signalAttr.AccessorFunction))
                        {
                            // The name is added before the declaration is written, so a second
                            // signal with the same accessor skips it even if its CounterpartType
                            // differs.
                            declared.Add(signalAttr.AccessorFunction);
            
			this.Write("extern void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.AccessorFunction));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(signalAttr.CounterpartType));
			this.Write(" *value);\r\n");
			
                        }
                        break;
                }
            }

            // The server function of a client-server signal with age zero and its own task
            // activates the task IoHwAb_Task_<signal>. Its symbol is numbered here unless the OS
            // configuration defines it.
            var taskNumber = 0;
            // Ids are given in the order of the ClientServer list and only to signals that pass
            // the test below, so with three signals where only the first and third qualify, they
            // get 0 and 1.
            foreach (var cs in Tokens.IoHwAb.IoHwAbSignal.ClientServer)
            {
                // A signal without an entry in SignalMapping is skipped. The Age test holds only
                // for an age of exactly zero, or one smaller in magnitude than double.Epsilon.
                if (Tokens.SignalMapping.ContainsKey(cs) && Tokens.SignalMapping[cs].GenerateTaskFunc && Math.Abs(cs.Age) < double.Epsilon)
                {
                    // The heading is written only before the first task id, because taskNumber is
                    // still zero only then.
                    if (taskNumber == 0)
                    {
            
			this.Write("\r\n// tasks activated by server functions\r\n");
			
                    }
            
			this.Write("#ifndef IoHwAb_Task_");
			this.Write(this.ToStringHelper.ToStringWithCulture(cs.GetName()));
			this.Write("\r\n#define IoHwAb_Task_");
			this.Write(this.ToStringHelper.ToStringWithCulture(cs.GetName()));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(taskNumber));
			this.Write("\r\n#endif\r\n");
			
                    taskNumber++;
                }
            }
            // ActivateTask is declared only when at least one task id was written above.
            if (taskNumber > 0)
            {
            
			this.Write("extern Std_ReturnType ActivateTask(uint8 TaskID);\r\n");
			
            }

			this.Write("\r\n/*----------------------------------------------------------------------------*\\\r\n  FUNCTION DECLARATIONS\r\n\\*----------------------------------------------------------------------------*/\r\nvoid IoHwAb_Init(void);\r\n");
			
            // Each sample function gets a parameterless void declaration named by its short name.
            foreach (var runnable in Tokens.IoHwAb.IoHwAbSampleFunction)
            {
            
			this.Write("void ");
			this.Write(this.ToStringHelper.ToStringWithCulture(runnable.GetName()));
			this.Write("(void);\r\n");
			
            }
            // Same server functions and task functions as in the code file, with the same
            // signatures.
            foreach (var cs in Tokens.IoHwAb.IoHwAbSignal.ClientServer)
            {
                // The same ContainsKey test as above, so only mapped client-server signals get a
                // server function declaration.
                if (Tokens.SignalMapping.ContainsKey(cs))
                {
                    var signalAttr = Tokens.SignalMapping[cs];
            
			this.Write("void IoHwAb_");
			this.Write(this.ToStringHelper.ToStringWithCulture(cs.GetName()));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(RunnableSignature(signalAttr.Arguments)));
			this.Write(");\r\n");
			
                    // This is the same condition as in the task id loop, so a Func_ declaration
                    // exists for exactly those signals that got an IoHwAb_Task_ symbol.
                    if (signalAttr.GenerateTaskFunc && Math.Abs(cs.Age) < double.Epsilon)
                    {
            
			this.Write("void Func_");
			this.Write(this.ToStringHelper.ToStringWithCulture(cs.GetName()));
			this.Write("(void);\r\n");
			
                    }
                }
            }
            
			this.Write("\r\n#endif/*_");
			this.Write(this.ToStringHelper.ToStringWithCulture(Tokens.ModuleConfig.Name.ToUpper()));
			this.Write("_H_*/\r\n/*----------------------------------------------------------------------------*\\\r\n END OF FILE\r\n\\*----------------------------------------------------------------------------*/\r\n");
			// The result is the whole content of the builder, including the closing guard written
			// just above.
			return this.GenerationEnvironment.ToString();
		}

        #endregion
    }
}
