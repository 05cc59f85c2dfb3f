/*
 * Tests the job that sorts IoHwAb signals into signal groups and gives each group an OS task
 * reference, creating tasks when needed. Most tests start from Jobs.NewProject or Jobs.UpToGroups
 * and change the selection, a calling task or a signal's sample function. They then run
 * Jobs.GenerateGroups and check the group references, the task names and the log. Groups turns all
 * groups and tasks into one string so that reruns can be compared.
 */
using System.Linq;
using IoHwAbExample;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using Xunit;

namespace IoHwAbTests
{
    /// <summary>Job 4: Generate Signal Groups.</summary>
    public class GroupJobTests
    {
        private static string Groups(ExampleProject example)
        {
            // The format is group=taskRef pairs, then a bar, then the OS task names, so both
            // groups and tasks are covered by one comparison.
            return string.Join(",", example.IoHwAb.IoHwAbSignalGroup.Select(g => g.GetName() + "=" + g.OsTaskRef))
                + "|" + string.Join(",", example.Os.OsTask.Select(t => t.GetName()));
        }

        [Fact]
        public void AssignsSignalsToGroupsAndGroupsToTasks()
        {
            ExampleProject example = Jobs.UpToGroups();

            // The sender-receiver speed signal goes to the input group on the periodic
            // main-function task. The client-server lamp signal gets its own group on a dedicated
            // task.
            Assert.Equal("/EcuConfig/IoHwAb/Group_0_01_In", Jobs.SpeedSignal(example).SignalGroupRef);
            Assert.Equal("/EcuConfig/IoHwAb/Group_CS0_1", Jobs.Lamp(example).SignalGroupRef);
            Assert.Equal("Group_0_01_In=/EcuConfig/Os/IoHwAb_MainFunctionTask_0_01s,Group_CS0_1=/EcuConfig/Os/IoHwAb_Task_SensorSwc_RP_Lamp_SetLamp",
                Groups(example).Split('|')[0]);
            IOsTask task = example.Os.OsTask.GetContainerByName("IoHwAb_Task_SensorSwc_RP_Lamp_SetLamp");
            // The dedicated task is expected to be non-preemptive with priority 6. The raw log's
            // last entry must mention WarnSetScheduleFull for AppTask_Fast.
            Assert.Equal(EnumOsTaskSchedule.NON, task.OsTaskSchedule);
            Assert.Equal(6, task.OsTaskPriority);
            Assert.Contains("WarnSetScheduleFull: AppTask_Fast", torneTec.SystemDesk.Core.RawMessage.Log.Last().ToString());
        }

        [Fact]
        public void ReturnsTheConfiguredModules()
        {
            ExampleProject example = Jobs.NewProject();

            Assert.Equal(new object[] { example.IoHwAb, example.Os, example.Rte }, Jobs.GenerateGroups(example));
            // With no OS or RTE module, only IoHwAb is returned, and the last two messages must be
            // ErrNoOS and ErrNoRTE in that order.
            Assert.Equal(new object[] { example.IoHwAb },
                IoHwAbConfigGenerator.GenerateOrUpdateSignalGroups(PluginMessageMode.Batch, example.IoHwAb, example.ModuleConfig, null, null));
            Assert.Equal(new[] { "ErrNoOS", "ErrNoRTE" }, Jobs.Logged().Skip(Jobs.Logged().Length - 2));
        }

        [Fact]
        public void RunningAgainChangesNothing()
        {
            ExampleProject example = Jobs.UpToGroups();
            string first = Groups(example);
            Jobs.GenerateGroups(example);

            Assert.Equal(first, Groups(example));
        }

        [Fact]
        public void SingleCallingTaskIsTakenWithoutNewTask()
        {
            ExampleProject example = Jobs.NewProject();
            // Removing the operation access from RunLampSlow leaves a single calling task. The
            // lamp group then reuses AppTask_Fast, and no dedicated task is created.
            example.RunLampSlow.OperationAccesses.Clear();
            Jobs.Select(example, example.Speed, example.SetLamp);
            Jobs.Lamp(example).Age = 0;
            Jobs.GenerateComponent(example);
            Jobs.GenerateGroups(example);

            Assert.Equal("/EcuConfig/Os/AppTask_Fast", example.IoHwAb.IoHwAbSignalGroup.GetContainerByName("Group_CS0_1").OsTaskRef);
            Assert.Null(example.Os.OsTask.GetContainerByName("IoHwAb_Task_SensorSwc_RP_Lamp_SetLamp"));
        }

        [Fact]
        public void GroupsNoSignalUsesAreRemoved()
        {
            ExampleProject example = Jobs.UpToGroups();
            // Once Lamp is deselected, its group Group_CS0_1 must be deleted on the rerun.
            Jobs.Select(example, example.Speed);
            Jobs.GenerateGroups(example);

            Assert.Equal(new[] { "Group_0_01_In" }, example.IoHwAb.IoHwAbSignalGroup.Select(g => g.GetName()));
        }

        [Fact]
        public void GroupWithSignalsOfTwoSampleFunctionsIsReported()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed);
            // A second signal on the same element with the same 0.01 age but a different sample
            // function lands in the speed signal's group. It is reported as
            // ErrGroupInMultipleFunctions.
            IIoHwAbSampleFunction fast = example.IoHwAb.IoHwAbSampleFunction.AddNew("IoHwAb_MainFunction_0_01s_In");
            fast.SampleTime = 0.01;
            ISenderReceiver second = example.IoHwAb.IoHwAbSignal.SenderReceiver.AddNew("Speed_Copy");
            second.DataElementRef.Add(example.Speed.QualifiedName);
            second.Age = 0.01;
            second.SampleFunctionRef = ExampleProject.PathOf(fast);
            Jobs.GenerateGroups(example);

            Assert.Equal(Jobs.SpeedSignal(example).SignalGroupRef, second.SignalGroupRef);
            Assert.Contains("ErrGroupInMultipleFunctions", Jobs.Logged());
        }

        [Theory]
        [InlineData("", "ErrNotAssignedFunction")]
        [InlineData("/EcuConfig/IoHwAb/Gone", "WarnAgeNotSet")]
        public void ClientServerSignalWithoutAgeOrFunctionIsReportedAndDefaultGrouped(string sampleFunctionRef, string firstMessage)
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.SetLamp);
            Jobs.Lamp(example).SampleFunctionRef = sampleFunctionRef;
            Jobs.GenerateGroups(example);

            Assert.Equal(firstMessage, Jobs.Logged()[0]);
            Assert.Contains("WarnAgeNotSet", Jobs.Logged());
            Assert.Equal("/EcuConfig/IoHwAb/Default_Group_Out", Jobs.Lamp(example).SignalGroupRef);
        }
    }
}
