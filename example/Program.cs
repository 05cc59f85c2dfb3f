/*
 * Plays the host's part on one ExampleProject. By default it runs the batch jobs 1, 3, 4 and 5 in
 * sequence, each on the configuration the previous one left. Wizard mode runs only the interactive
 * job 2. Between jobs it writes the values a user would enter, an Age of 0 and the two SignalPort
 * paths. After each job it prints the affected containers and the module's component, and in
 * default mode the exit code reports whether the message log holds an error.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;

namespace IoHwAbExample
{
    /// <summary>
    /// Does the host's part: builds the example project, calls the plug-in's entry points in the
    /// order a user would, sets what a user sets in the editor between them, and prints the
    /// messages and the results.
    ///   Example.exe [workingDir]     jobs 1, 3, 4 and 5 (code is written to workingDir, default "generated")
    ///   Example.exe wizard [--auto]  job 2: the port selection wizard; --auto checks If_Speed and Speed and finishes
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms UI, such as the wizard shown in wizard mode, needs a single-threaded
        /// apartment thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            var example = new ExampleProject();
            // Only an exact first argument "wizard" selects wizard mode. Any other first argument
            // is taken as the working directory for job 5.
            if (args.Length > 0 && args[0] == "wizard")
            {
                // "--auto" is found at any position, since Contains checks the whole array.
                return RunWizard(example, args.Contains("--auto"));
            }

            Console.WriteLine("== Job 1: Select Interface Elements (batch): Speed, SetLamp, Status");
            // Batch mode with the three wrapped elements selects them directly, while the
            // interactive call in RunWizard passes no elements.
            IoHwAbConfigGenerator.GenerateOrUpdateSignals(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig,
                ExampleProject.Elements(example.Speed, example.SetLamp, example.Status));
            PrintContainer((ContainerBase)example.IoHwAb, "");

            Console.WriteLine("== The user sets Age 0 on SensorSwc_RP_Lamp_SetLamp");
            // The lookup depends on job 1 having created a client/server signal with this exact
            // name, which is built from component, port and operation names. Age is set before job
            // 3 runs.
            example.IoHwAb.IoHwAbSignal.ClientServer.GetContainerByName("SensorSwc_RP_Lamp_SetLamp").Age = 0;
            Console.WriteLine("== Job 3: Generate Abstraction Component");
            IoHwAbConfigGenerator.GenerateAbstractionComponent(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig);
            PrintSwc(example.EcuConfig, ((Module)example.IoHwAb).ImplementationRef);
            PrintContainer((ContainerBase)example.Os, "");
            PrintContainer((ContainerBase)example.Rte, "");

            Console.WriteLine("== Job 4: Generate Signal Groups");
            // Os and Rte are passed because signal groups refer to OS tasks. The returned modules
            // are listed by name.
            var modules = IoHwAbConfigGenerator.GenerateOrUpdateSignalGroups(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig, example.Os, example.Rte);
            Console.WriteLine("Configured modules: " + string.Join(", ", modules.Select(m => m.GetName())));
            PrintContainer((ContainerBase)example.IoHwAb, "");
            PrintContainer((ContainerBase)example.Os, "");

            Console.WriteLine("== The user sets the SignalPorts: Speed to DapSignal_Speed, SetLamp to DioChannel_Lamp");
            // Index 0 relies on the order in which job 1 created the signals: the message above
            // takes the first sender/receiver signal to be Speed and the first client/server
            // signal to be SetLamp.
            example.IoHwAb.IoHwAbSignal.SenderReceiver[0].SignalPort = ExampleProject.PathOf(example.DapSignalSpeed);
            example.IoHwAb.IoHwAbSignal.ClientServer[0].SignalPort = ExampleProject.PathOf(example.DioChannelLamp);
            // Without arguments this is "generated" under the current directory, made absolute by
            // GetFullPath.
            string workingDir = Path.GetFullPath(args.Length > 0 ? args[0] : "generated");
            Console.WriteLine("== Job 5: Generate Code into " + workingDir);
            // Dap and Dio are the modules whose containers the two SignalPort paths point into.
            IoHwAbCodeGenerator.GenerateAbstractionCode(example.IoHwAb, example.ModuleConfig, workingDir, example.Os, example.Rte, example.Dap, example.Dio);
            // Sorted by full path. Directory.GetFiles throws if the directory does not exist.
            foreach (string file in Directory.GetFiles(workingDir).OrderBy(f => f))
            {
                Console.WriteLine("Generated: " + file);
            }
            PrintSwc(example.EcuConfig, ((Module)example.IoHwAb).ImplementationRef);
            // Returns 1 when the shared RawMessage log holds any Error-severity message from any
            // job, otherwise 0. Other severities do not affect it.
            return RawMessage.Log.Any(m => m.Severity == Severity.Error) ? 1 : 0;
        }

        private static int RunWizard(ExampleProject example, bool auto)
        {
            // The steps are registered before the interactive call because that call shows the
            // wizard modally and does not return until it closes. The timer in WhenShown ticks
            // inside the dialog's message loop.
            if (auto)
            {
                WizardDriver.WhenShown(wizard =>
                {
                    Console.WriteLine("Window: " + wizard.Text);
                    Console.WriteLine("Page 1:" + Environment.NewLine + WizardDriver.Dump(WizardDriver.Tree(wizard, 1)));
                    // Node throws if a text on the path is missing or appears twice at its level.
                    // Page 1 holds the interface tree and page 2 the port tree.
                    WizardDriver.Node(WizardDriver.Tree(wizard, 1), "Library", "Interfaces", "If_Speed").Checked = true;
                    WizardDriver.Click(wizard, "buttonNext");
                    Console.WriteLine("Page 2:" + Environment.NewLine + WizardDriver.Dump(WizardDriver.Tree(wizard, 2)));
                    WizardDriver.Node(WizardDriver.Tree(wizard, 2), "SensorSwc", "RP_Speed", "If_Speed", "Speed").Checked = true;
                    Console.WriteLine("Button: " + WizardDriver.Find<System.Windows.Forms.Button>(wizard, "buttonNext").Text);
                    WizardDriver.Click(wizard, "buttonNext");
                });
            }
            Console.WriteLine("== Job 2: Select Interface Elements (interactive)");
            // Without --auto, a user has to work the wizard by hand.
            IoHwAbConfigGenerator.GenerateOrUpdateSignals(PluginMessageMode.Interactive, example.IoHwAb, example.ModuleConfig);
            PrintContainer((ContainerBase)example.IoHwAb, "");
            // Wizard mode returns 0 whatever was logged.
            return 0;
        }

        /// <summary>Prints a container with its parameters and sub-containers.</summary>
        public static void PrintContainer(ContainerBase container, string indent)
        {
            Console.WriteLine(indent + container.ShortName + "  (" + container.GetQualifiedName(false) + ")");
            foreach (var parameter in container.Parameters.OrderBy(p => p.Key))
            {
                // List values print as bracketed, comma-joined items, such as [a, b]. Other values
                // use the invariant culture, so a double 0.5 prints as 0.5 on any locale, and null
                // prints as an empty string.
                var list = parameter.Value as IList;
                string value = list != null ? "[" + string.Join(", ", list.Cast<object>()) + "]" : Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture);
                Console.WriteLine(indent + "  " + parameter.Key + " = " + value);
            }
            foreach (var attribute in container.CustomStringAttributes)
            {
                Console.WriteLine(indent + "  custom " + attribute.Name + " = " + attribute.Value);
            }
            foreach (var child in container.Children)
            {
                // Each level of children adds two spaces of indent.
                PrintContainer(child, indent + "  ");
            }
        }

        /// <summary>Prints the module's component: ports, connections, behaviour and implementation.</summary>
        public static void PrintSwc(EcuConfiguration ecuConfig, string implementationRef)
        {
            // The "as" cast gives null when the reference resolves to something other than an
            // implementation, and then only the reference is printed.
            var implementation = ecuConfig.Resolve(implementationRef) as ImplementationValue;
            Console.WriteLine("ImplementationRef = " + implementationRef);
            if (implementation == null)
            {
                return;
            }
            // These casts expect the implementation to be owned by an internal behaviour that an
            // atomic component owns; any other owner throws InvalidCastException.
            var behaviour = (InternalBehaviourEntityValue)implementation.Owner;
            var swc = (AtomicSwcValue)behaviour.Owner;
            Console.WriteLine("Component " + swc.QualifiedName + " kind " + swc.Kind);
            foreach (var port in swc.Ports)
            {
                Console.WriteLine("  port " + port.Name + (port.IsProvided ? " provided " : " required ") + port.InterfaceValue.Name);
            }
            // Prints every BSW connection of the ECU configuration, not only those of this
            // component.
            foreach (var connection in ecuConfig.BswConnections)
            {
                Console.WriteLine("  connection " + connection.FirstPort.QualifiedName + " <-> " + connection.SecondPort.QualifiedName);
            }
            Console.WriteLine("  behaviour " + behaviour.Name);
            foreach (var runnable in behaviour.Runnables)
            {
                // "not concurrent" is added only when CanBeInvokedConcurrently is false, and each
                // data or operation access adds its own clause.
                Console.WriteLine("    runnable " + runnable.Name + " symbol " + runnable.Symbol + (runnable.CanBeInvokedConcurrently ? "" : ", not concurrent")
                    + string.Concat(runnable.DataAccesses.Select(a => ", data access " + a.AssociatedElement.QualifiedName))
                    + string.Concat(runnable.OperationAccesses.Select(a => ", operation access " + a.AssociatedOperation.QualifiedName)));
            }
            // OfType keeps only operation-invoked events, so other RTE events are not printed.
            foreach (var rteEvent in behaviour.RteEvents.OfType<OperationInvokedEventValue>())
            {
                Console.WriteLine("    event " + rteEvent.Name + " on " + rteEvent.AssociatedOperation.QualifiedName + " starts " + rteEvent.RunnableValue.Name);
            }
            Console.WriteLine("  implementation " + implementation.Name + (implementation.IdeProjectConfig != null ? ", working directory '" + implementation.IdeProjectConfig.WorkingDirectory + "'" : ""));
            foreach (var descriptor in implementation.CodeDescriptors)
            {
                // The cast to the automation facade's CodeType enum makes the value print by name.
                Console.WriteLine("    code descriptor " + descriptor.Name + " (" + (torneTec.SystemDesk.Components.AutomationFacade.CodeType)descriptor.CodeType + "): "
                    + string.Join(", ", descriptor.Files.Select(f => f.Name + " [tool " + f.ToolName + "]")));
            }
        }
    }
}
