/*
 * Checks the batch selection job. Each test builds a fresh project, runs Select once or twice,
 * then inspects the SenderReceiver and ClientServer signals and the sample functions it produced.
 * The tests cover default values on creation, removal on deselection, repeating the same
 * selection, the direction taken from an argument mode, an empty selection and a missing module
 * configuration.
 */
using System.Linq;
using IoHwAbExample;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using Xunit;

namespace IoHwAbTests
{
    /// <summary>Job 1: Select Interface Elements in batch mode.</summary>
    public class SignalJobTests
    {
        [Fact]
        public void SelectingElementsCreatesSignalsAndDefaultSampleFunctions()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed, example.SetLamp, example.Status);

            // Single also fails if Status, though selected, had produced a second sender-receiver
            // signal; the ClientServer.Single below checks the same for the other kind.
            ISenderReceiver speed = example.IoHwAb.IoHwAbSignal.SenderReceiver.Single();
            Assert.Equal("SensorSwc_RP_Speed_Speed", speed.GetName());
            Assert.Equal(EnumDirection.INPUT, speed.Direction);
            Assert.Equal(new[] { (string)example.Speed.QualifiedName }, speed.DataElementRef);
            // A signal created by selection alone has Age -1.0; UpToGroups overwrites this with 0.
            Assert.Equal(-1.0, speed.Age);
            Assert.Equal("/EcuConfig/IoHwAb/IoHwAb_Default_Function_In", speed.SampleFunctionRef);
            IClientServer lamp = example.IoHwAb.IoHwAbSignal.ClientServer.Single();
            Assert.Equal("SensorSwc_RP_Lamp_SetLamp", lamp.GetName());
            Assert.Equal(EnumDirection.OUTPUT, lamp.Direction);
            Assert.Equal(new[] { (string)example.SetLamp.QualifiedName }, lamp.OperationRef);
            Assert.Equal("/EcuConfig/IoHwAb/IoHwAb_Default_Function_Out", lamp.SampleFunctionRef);
            // Exactly two default functions result, In before Out, and each signal references one
            // by the path /EcuConfig/IoHwAb/ plus its name.
            Assert.Equal(new[] { "IoHwAb_Default_Function_In", "IoHwAb_Default_Function_Out" }, example.IoHwAb.IoHwAbSampleFunction.Select(f => f.GetName()));
            Assert.All(example.IoHwAb.IoHwAbSampleFunction, f => Assert.Equal(0.01, f.SampleTime));
            // Index 1 is the Out function by the order asserted above; its direction is stored as
            // a custom string attribute rather than a typed property.
            Assert.Equal("OUTPUT", ((ContainerBase)example.IoHwAb.IoHwAbSampleFunction[1]).CustomStringAttributes.Single(a => a.Name == "Direction").Value);
        }

        [Fact]
        public void DeselectedSignalAndItsUnusedFunctionAreRemoved()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed, example.SetLamp);
            // The second selection replaces the first: dropping SetLamp removes its client-server
            // signal and the Out function that only that signal used.
            Jobs.Select(example, example.Speed);

            Assert.Equal(0, example.IoHwAb.IoHwAbSignal.ClientServer.Count);
            Assert.Equal(1, example.IoHwAb.IoHwAbSignal.SenderReceiver.Count);
            Assert.Equal(new[] { "IoHwAb_Default_Function_In" }, example.IoHwAb.IoHwAbSampleFunction.Select(f => f.GetName()));
        }

        [Fact]
        public void SelectingTheSameElementsAgainChangesNothing()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed, example.SetLamp);
            // Repeating the same selection must neither duplicate references inside a signal nor
            // add sample functions.
            Jobs.Select(example, example.Speed, example.SetLamp);

            Assert.Single(Jobs.SpeedSignal(example).DataElementRef);
            Assert.Single(Jobs.Lamp(example).OperationRef);
            Assert.Equal(2, example.IoHwAb.IoHwAbSampleFunction.Count);
        }

        [Fact]
        public void OperationWithAnOutArgumentGetsAnInputSignal()
        {
            ExampleProject example = Jobs.NewProject();
            // With its arguments unchanged SetLamp yields an OUTPUT signal (first test); making
            // its first argument OUT must yield INPUT instead.
            example.SetLamp.Arguments[0].ArgumentMode = ArgumentModeEnum.PIM_ARG_MODE_OUT;
            Jobs.Select(example, example.SetLamp);

            Assert.Equal(EnumDirection.INPUT, Jobs.Lamp(example).Direction);
        }

        [Fact]
        public void EmptyListSkipsGeneration()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed);
            // An empty element list does not count as deselecting everything: one skip message is
            // logged and the Speed signal from the first call stays.
            Jobs.Select(example);

            Assert.Equal(new[] { "InfoSkipSignalGeneration" }, Jobs.Logged());
            Assert.Equal(1, example.IoHwAb.IoHwAbSignal.SenderReceiver.Count);
        }

        [Fact]
        public void WithoutModuleConfigurationTheJobsOnlyReportIt()
        {
            ExampleProject example = Jobs.NewProject();
            // Calls the generator directly, since the Jobs helpers always pass
            // example.ModuleConfig.
            IoHwAbConfigGenerator.GenerateOrUpdateSignals(PluginMessageMode.Batch, example.IoHwAb, null, ExampleProject.Elements(example.Speed));
            IoHwAbConfigGenerator.GenerateAbstractionComponent(PluginMessageMode.Batch, example.IoHwAb, null);

            // Even without configuration the group job returns a list, holding just the IoHwAb
            // module.
            Assert.Equal(new object[] { example.IoHwAb },
                IoHwAbConfigGenerator.GenerateOrUpdateSignalGroups(PluginMessageMode.Batch, example.IoHwAb, null, example.Os, example.Rte));
            // Each of the three jobs logs one error and nothing else, and none of them creates
            // signals.
            Assert.Equal(new[] { "ErrNotSelectedModule", "ErrNotSelectedModule", "ErrNotSelectedModule" }, Jobs.Logged());
            Assert.Equal(0, example.IoHwAb.IoHwAbSignal.SenderReceiver.Count);
        }
    }
}
