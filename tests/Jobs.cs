/*
 * Runs the IoHwAbConfigGenerator jobs in batch mode on a fresh ExampleProject and reads back the
 * signals and logged message kinds that the tests assert on. NewProject clears the static
 * RawMessage log before building the project, so Logged reports only messages raised since then,
 * and the assembly turns off parallel tests because of that shared log. UpToGroups runs selection,
 * component generation and group generation in that order. Between selection and component
 * generation it sets the lamp signal's Age, because that container exists only once Select has
 * created it.
 */
using System.Collections.Generic;
using System.Linq;
using IoHwAbExample;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IoHwAbTests
{
    /// <summary>The jobs on the example project, called as the host and a user call them.</summary>
    public static class Jobs
    {
        public static ExampleProject NewProject()
        {
            // Tests compare the whole log, so messages left by an earlier test would otherwise
            // break their assertions.
            RawMessage.Log.Clear();
            return new ExampleProject();
        }

        public static void Select(ExampleProject example, params NamedEntity[] elements)
        {
            IoHwAbConfigGenerator.GenerateOrUpdateSignals(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig, ExampleProject.Elements(elements));
        }

        public static void GenerateComponent(ExampleProject example)
        {
            IoHwAbConfigGenerator.GenerateAbstractionComponent(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig);
        }

        public static List<IModule> GenerateGroups(ExampleProject example)
        {
            return IoHwAbConfigGenerator.GenerateOrUpdateSignalGroups(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig, example.Os, example.Rte);
        }

        /// <summary>Jobs 1, 3 and 4 as the example runs them, with SetLamp on demand (age 0).</summary>
        public static ExampleProject UpToGroups()
        {
            ExampleProject example = NewProject();
            Select(example, example.Speed, example.SetLamp, example.Status);
            // Runs after Select, which creates this container, and before GenerateComponent, so
            // the later jobs see Age 0 instead of the -1.0 that selection sets.
            Lamp(example).Age = 0;
            GenerateComponent(example);
            GenerateGroups(example);
            return example;
        }

        public static ISenderReceiver SpeedSignal(ExampleProject example)
        {
            // The name joins component, port and data element with underscores, matching the tree
            // path SensorSwc / RP_Speed / If_Speed / Speed shown in the wizard.
            return example.IoHwAb.IoHwAbSignal.SenderReceiver.GetContainerByName("SensorSwc_RP_Speed_Speed");
        }

        public static IClientServer Lamp(ExampleProject example)
        {
            return example.IoHwAb.IoHwAbSignal.ClientServer.GetContainerByName("SensorSwc_RP_Lamp_SetLamp");
        }

        public static string[] Logged()
        {
            // Only top-level entries are listed, in log order, and only by type name, so tests
            // compare message kinds rather than texts; nested children are checked separately.
            return RawMessage.Log.Select(m => m.GetType().Name).ToArray();
        }
    }
}
