/*
 * Tests the job that builds the IoHwAbSwc abstraction component from the selected data elements.
 * SelectAll creates a new project, selects the Speed element and the SetLamp operation, and sets
 * the lamp signal's age to 0. Jobs.GenerateComponent then creates provided ports and BSW
 * connections to the original ports. It also creates an internal behaviour with runnables and
 * events, an OS task and an implementation that the module references. Shape reduces that result
 * to a string, so a second run can be compared with the first to check that nothing is duplicated.
 */
using System.Linq;
using IoHwAbExample;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using Xunit;

namespace IoHwAbTests
{
    /// <summary>Job 3: Generate Abstraction Component.</summary>
    public class ComponentJobTests
    {
        private static ExampleProject SelectAll()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed, example.SetLamp);
            // With the lamp age at 0, the only message the generation logs is WarnAgeNotSet.
            Jobs.Lamp(example).Age = 0;
            return example;
        }

        private static AtomicSwcValue IoHwAbSwc(ExampleProject example)
        {
            // SingleOrDefault returns null when no component was created, which the unsynchronous
            // test relies on. It throws if two components share the name.
            return example.EcuConfig.Ecu.Composition.AtomicSoftwareComponents.SingleOrDefault(swc => swc.Name == "IoHwAbSwc");
        }

        /// <summary>
        /// Runnables are written as name plus access count, for example
        /// IoHwAb_Default_Function_In1. Equal strings therefore mean the same ports, connections,
        /// runnables, accesses, events, tasks and implementations.
        /// </summary>
        private static string Shape(ExampleProject example)
        {
            AtomicSwcValue swc = IoHwAbSwc(example);
            InternalBehaviourEntityValue ib = swc.InternalBehaviors.Single();
            return string.Join(",", swc.Ports.Select(p => p.Name)) + "|" + example.EcuConfig.BswConnections.Count + "|"
                + string.Join(",", ib.Runnables.Select(r => r.Name + r.DataAccesses.Count)) + "|" + ib.RteEvents.Count + "|"
                + string.Join(",", example.Os.OsTask.Select(t => t.GetName())) + "|" + ib.Implementations.Count;
        }

        [Fact]
        public void GeneratesTheComponentWithPortsConnectionsBehaviourAndTask()
        {
            ExampleProject example = SelectAll();
            Jobs.GenerateComponent(example);

            Assert.Equal(new[] { "WarnAgeNotSet" }, Jobs.Logged());
            AtomicSwcValue swc = IoHwAbSwc(example);
            Assert.Equal(SwcKind.Abstraction, swc.Kind);
            Assert.All(swc.Ports, p => Assert.True(p.IsProvided));
            Assert.Equal(new[] { "P_SensorSwc_RP_Speed:RP_Speed", "P_SensorSwc_RP_Lamp:RP_Lamp" },
                example.EcuConfig.BswConnections.Select(c => c.FirstPort.Name + ":" + c.SecondPort.Name));
            // The signal records the qualified name of its generated port as ComponentPort.
            Assert.Equal((string)swc.Ports[0].QualifiedName, Jobs.SpeedSignal(example).ComponentPort);
            InternalBehaviourEntityValue ib = swc.InternalBehaviors.Single();
            Assert.Equal("IB_IoHwAb", ib.Name);
            // The client-server signal becomes a server runnable with an IoHwAb_ symbol prefix
            // that cannot run concurrently. It is triggered by an operation-invoked event whose
            // operation belongs to the lamp port's interface.
            RunnableValue server = ib.Runnables.Single(r => r.Name == "SensorSwc_RP_Lamp_SetLamp");
            Assert.Equal("IoHwAb_SensorSwc_RP_Lamp_SetLamp", server.Symbol);
            Assert.False(server.CanBeInvokedConcurrently);
            var invoked = (OperationInvokedEventValue)ib.RteEvents.Single();
            Assert.Equal("Ev_SensorSwc_RP_Lamp_SetLamp", invoked.Name);
            Assert.Same(server, invoked.RunnableValue);
            Assert.Same(swc.Ports[1].InterfaceValue, invoked.AssociatedOperation.Owner);
            // The sender-receiver signal becomes a data access in the shared sample runnable. The
            // accessed element's owner's owner is the speed port.
            RunnableValue sample = ib.Runnables.Single(r => r.Name == "IoHwAb_Default_Function_In");
            Assert.Equal("Speed", sample.DataAccesses.Single().AssociatedElement.Name);
            Assert.Same(swc.Ports[0], sample.DataAccesses.Single().AssociatedElement.Owner.Owner);
            // The created task's period must be 0.01, which matches the _0_01s in its name.
            var task = (ContainerBase)example.Os.OsTask.GetContainerByName("IoHwAb_MainFunctionTask_0_01s");
            Assert.Equal(0.01, task.GetValue("Period"));
            Assert.Equal((string)ib.Implementations.Single().QualifiedName, ((Module)example.IoHwAb).ImplementationRef);
            Assert.Equal("Impl_IoHwAb", ib.Implementations.Single().Name);
        }

        [Fact]
        public void RunningAgainAddsNothing()
        {
            ExampleProject example = SelectAll();
            Jobs.GenerateComponent(example);
            string first = Shape(example);
            Jobs.GenerateComponent(example);

            Assert.Equal(first, Shape(example));
        }

        [Fact]
        public void RemovedSignalLosesItsPortRunnableAndEvent()
        {
            ExampleProject example = SelectAll();
            Jobs.GenerateComponent(example);
            // Selecting only Speed and running again must remove the lamp's port, server runnable
            // and event.
            Jobs.Select(example, example.Speed);
            Jobs.GenerateComponent(example);

            AtomicSwcValue swc = IoHwAbSwc(example);
            Assert.Equal(new[] { "P_SensorSwc_RP_Speed" }, swc.Ports.Select(p => p.Name));
            Assert.Equal(new[] { "IoHwAb_Default_Function_In" }, swc.InternalBehaviors.Single().Runnables.Select(r => r.Name));
            Assert.Empty(swc.InternalBehaviors.Single().RteEvents);
        }

        [Fact]
        public void SignalWithSeveralReferencesTakesThePortOfTheFirstThatResolves()
        {
            ExampleProject example = SelectAll();
            var speedValue = (SenderReceiverInterfaceValue)example.Speed.Owner;
            // A second element, Limit, is added to the speed interface in both the type and the
            // value.
            var limit = new DataElementPrototype { Name = "Limit", DataType = example.Speed.DataType };
            ((SenderReceiverInterfaceType)speedValue.LibraryElementLink).DataElements.Add(limit);
            speedValue.DataElements.Add(new DataElementValue { Name = "Limit", Prototype = limit });
            // An unresolvable path is inserted first, so Speed moves to index 1 and Limit is
            // appended after it. No extra port is expected, and both resolvable elements are
            // expected as accesses, in reference order.
            Jobs.SpeedSignal(example).DataElementRef.Insert(0, "/System/Gone");
            Jobs.SpeedSignal(example).DataElementRef.Add(speedValue.DataElements[1].QualifiedName);
            Jobs.GenerateComponent(example);

            AtomicSwcValue swc = IoHwAbSwc(example);
            Assert.Equal(new[] { "P_SensorSwc_RP_Speed", "P_SensorSwc_RP_Lamp" }, swc.Ports.Select(p => p.Name));
            Assert.Equal(new[] { "Speed", "Limit" }, swc.InternalBehaviors.Single().Runnables.Single(r => r.Name == "IoHwAb_Default_Function_In").DataAccesses.Select(a => a.AssociatedElement.Name));
        }

        [Fact]
        public void UnsynchronousSystemCreatesNoComponent()
        {
            ExampleProject example = SelectAll();
            // With the value layer not synchronous, the job must log ErrSystemNotSynchronous and
            // create no component.
            example.Project.System.IsValueLayerSynchron = false;
            Jobs.GenerateComponent(example);

            Assert.Contains("ErrSystemNotSynchronous", Jobs.Logged());
            Assert.Null(IoHwAbSwc(example));
        }

        [Fact]
        public void IntactLibraryCopyIsLeftUnchanged()
        {
            ExampleProject example = SelectAll();
            Jobs.GenerateComponent(example);
            AtomicSwcValue swc = IoHwAbSwc(example);
            // Linking the component to a library type as an intact copy makes the job refuse to
            // change it. After ErrLibraryLinkOnSwc, the two ports and two runnables from the first
            // run remain even though Lamp was deselected.
            var type = new AtomicSwcType { Name = "IoHwAbSwcType" };
            example.Project.Library.Elements.Add(type);
            swc.LibraryElementLink = type;
            swc.LibraryLinkState = LinkState.IntactCopy;
            Jobs.Select(example, example.Speed);
            Jobs.GenerateComponent(example);

            Assert.Contains("ErrLibraryLinkOnSwc", Jobs.Logged());
            Assert.Equal(2, swc.Ports.Count);
            Assert.Equal(2, swc.InternalBehaviors.Single().Runnables.Count);
        }
    }
}
