/*
 * Builds an in-memory project for the IoHwAb plug-in in one constructor pass. It creates library
 * data types and interfaces, one ECU holding the SensorSwc component with three ports and two
 * runnables that call SetLamp, and an ECU configuration with the IoHwAb, Os, Rte, Dio and Dap
 * modules. The order of steps matters: the ports must exist before AddCaller reads SetLamp, and
 * the Os tasks must exist before MapRunnable writes their paths. Program reads the kept properties
 * to call the plug-in and to edit values between jobs. Elements and PathOf turn entities into the
 * automation objects and reference strings those calls take.
 */
using System.Collections.Generic;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.Basetypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using ClientServerInterfaceValue = torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ClientServerInterfaceValue;
using SenderReceiverInterfaceValue = torneTec.SystemDesk.Entities.SoftwareSystems.Interface.SenderReceiverInterfaceValue;

namespace IoHwAbExample
{
    /// <summary>
    /// The small project of the example, built in the stand-in host: library interfaces, the
    /// application component SensorSwc on the ECU, and the ECU configuration with the IoHwAb, Os,
    /// Rte, Dio and Dap modules.
    /// </summary>
    public class ExampleProject
    {
        public ExampleProject()
        {
            Project = new Project("System");
            var types = new LibraryFolder { Name = "DataTypes" };
            var interfaces = new LibraryFolder { Name = "Interfaces" };
            Project.Library.Folders.Add(types);
            Project.Library.Folders.Add(interfaces);

            // The three types cover what the interfaces below use: T_Speed is a scaled UINT16 for
            // the Speed element, T_Boolean is the plain boolean for the SetLamp argument, and
            // T_Status is a struct whose one element, Code, reuses T_Boolean, for the Status
            // element.
            var speedType = new DataTypeValue { Name = "T_Speed", BaseType = BaseTypeEnum.UINT16, Scaling = new Scaling { PhysToInternalConversion = new LinearConversion { Lsb = 0.5, Offset = 2 } } };
            var boolType = new DataTypeValue { Name = "T_Boolean", BaseType = BaseTypeEnum.BOOLEAN };
            var statusType = new DataTypeValue { Name = "T_Status", BaseType = BaseTypeEnum.STRUCT };
            statusType.StructElements.Add(new StructElement { Name = "Code", DataType = boolType });
            types.Elements.Add(speedType);
            types.Elements.Add(boolType);
            types.Elements.Add(statusType);

            // Each interface holds exactly one data element or operation, which is what lets the
            // constructor below read index 0 of each port's interface value.
            var ifSpeed = new SenderReceiverInterfaceType { Name = "If_Speed" };
            ifSpeed.DataElements.Add(new DataElementPrototype { Name = "Speed", DataType = speedType });
            var ifLamp = new ClientServerInterfaceType { Name = "If_Lamp" };
            var setLamp = new OperationPrototype { Name = "SetLamp" };
            setLamp.Arguments.Add(new ArgumentPrototype { Name = "value", ArgumentMode = ArgumentModeEnum.PIM_ARG_MODE_IN, DataType = boolType });
            ifLamp.Operations.Add(setLamp);
            var ifStatus = new SenderReceiverInterfaceType { Name = "If_Status" };
            ifStatus.DataElements.Add(new DataElementPrototype { Name = "Status", DataType = statusType });
            interfaces.Elements.Add(ifSpeed);
            interfaces.Elements.Add(ifLamp);
            interfaces.Elements.Add(ifStatus);

            var ecu = new EcuInstance { Name = "Ecu" };
            Project.System.Ecus.Add(ecu);
            // SensorSwc must be assigned before the AddPort calls, since AddPort adds each new
            // port to it.
            SensorSwc = new AtomicSwcValue { Name = "SensorSwc", Kind = SwcKind.BasicSwComponent };
            ecu.Composition.AtomicSoftwareComponents.Add(SensorSwc);
            // The casts pick the sender/receiver or client/server interface value the port got
            // from SetInterface, and index 0 is its single entry. These entries, not the library
            // prototypes, are what Program hands to job 1.
            Speed = (DataElementValue)((SenderReceiverInterfaceValue)AddPort("RP_Speed", ifSpeed).InterfaceValue).DataElements[0];
            SetLamp = ((ClientServerInterfaceValue)AddPort("RP_Lamp", ifLamp).InterfaceValue).Operations[0];
            Status = (DataElementValue)((SenderReceiverInterfaceValue)AddPort("RP_Status", ifStatus).InterfaceValue).DataElements[0];
            var behaviour = new InternalBehaviourEntityValue { Name = "IB_SensorSwc" };
            SensorSwc.InternalBehaviors.Add(behaviour);
            // AddCaller reads SetLamp, so these calls must stay after the RP_Lamp port is created.
            // Both runnables get an operation access to the same SetLamp.
            RunLampFast = AddCaller(behaviour, "RunLampFast");
            RunLampSlow = AddCaller(behaviour, "RunLampSlow");

            EcuConfig = new EcuConfiguration { Name = "EcuConfig" };
            ecu.EcuConfigurations.Add(EcuConfig);
            // AddModule returns the typed module view through which the rest of the constructor
            // and Program read and write parameters.
            IoHwAb = EcuConfig.AddModule<IIoHwAb>("IoHwAb");
            Os = EcuConfig.AddModule<IOs>("Os");
            // AddTask adds through Os, so it must follow the Os module. The two tasks differ in
            // both relative priority (5 against 3) and schedule (FULL against NON).
            AppTaskFast = AddTask("AppTask_Fast", 5, EnumOsTaskSchedule.FULL);
            AppTaskSlow = AddTask("AppTask_Slow", 3, EnumOsTaskSchedule.NON);
            Rte = EcuConfig.AddModule<IRte>("Rte");
            // The instance container points to the component by qualified name. MapRunnable then
            // adds one RunnableEntityMapping per runnable under it.
            ISwComponentInstance instance = Rte.SwComponentInstance.AddNew("SensorSwc");
            instance.SoftwareComponentInstanceRef = SensorSwc.QualifiedName;
            MapRunnable(instance, RunLampFast, AppTaskFast);
            MapRunnable(instance, RunLampSlow, AppTaskSlow);

            Dio = EcuConfig.AddModule<IDio>("Dio");
            IDioPort dioPort = Dio.DioPort.AddNew("DioPort_A");
            DioChannelLamp = dioPort.DioChannel.AddNew("DioChannel_Lamp");
            // Program later sets SetLamp's SignalPort to this channel's path.
            DioChannelLamp.DioChannelId = 3;

            Dap = EcuConfig.AddModule<IDap>("Dap");
            // The chain creates context, group, block and signal in one go, so DapSignal_Speed
            // ends up four container levels below Dap.
            IDapGroup dapGroup = Dap.DapContext.AddNew("DapContext_Io").DapGroup.AddNew("DapGroup_1");
            dapGroup.DapEntryFunctionName = "Dap_Entry_Group_1";
            dapGroup.DapExitFunctionName = "Dap_Exit_Group_1";
            // Program later sets Speed's SignalPort to this signal's path. Its uint16 base type
            // matches the UINT16 base of T_Speed.
            DapSignalSpeed = dapGroup.DapBlock.AddNew("DapBlock_1").DapSignal.AddNew("DapSignal_Speed");
            DapSignalSpeed.DapBaseType = EnumDapBaseType.uint16;
            DapSignalSpeed.DapAccessMethod = EnumDapAccessMethod.ReadByReference;
            DapSignalSpeed.DapAccessFunctionName = "Dap_Read_Speed";

            // This lookup finds the IoHwAb module by name through the automation wrapper of
            // EcuConfig, so it must run after IoHwAb is added. Each plug-in call in Program
            // receives it next to IoHwAb.
            ModuleConfig = (IModuleConfiguration)AutomationEntityBase.Wrap<IEcuConfiguration>(EcuConfig).ModuleConfigurations.Item("IoHwAb");
        }

        /// <summary>
        /// The setters are private, and each property is assigned once, in the constructor.
        /// </summary>
        public Project Project { get; private set; }
        public AtomicSwcValue SensorSwc { get; private set; }
        public DataElementValue Speed { get; private set; }
        public OperationValue SetLamp { get; private set; }
        public DataElementValue Status { get; private set; }
        public RunnableValue RunLampFast { get; private set; }
        public RunnableValue RunLampSlow { get; private set; }
        public EcuConfiguration EcuConfig { get; private set; }
        public IModuleConfiguration ModuleConfig { get; private set; }
        public IIoHwAb IoHwAb { get; private set; }
        public IOs Os { get; private set; }
        public IOsTask AppTaskFast { get; private set; }
        public IOsTask AppTaskSlow { get; private set; }
        public IRte Rte { get; private set; }
        public IDio Dio { get; private set; }
        public IDioChannel DioChannelLamp { get; private set; }
        public IDap Dap { get; private set; }
        public IDapSignal DapSignalSpeed { get; private set; }

        /// <summary>The automation objects of the given elements, as the host passes them to the plug-in.</summary>
        public static List<IAutomationBase> Elements(params NamedEntity[] elements)
        {
            // Wraps each element separately, in argument order; a call without arguments returns
            // an empty list.
            var list = new List<IAutomationBase>();
            foreach (var element in elements)
            {
                list.Add(AutomationEntityBase.Wrap<IAutomationBase>(element));
            }
            return list;
        }

        public static string PathOf(IModuleContainer container)
        {
            // The cast throws for a container that is not a ContainerBase. GetQualifiedName(false)
            // gives the path string that reference parameters such as MappedToTaskRef and
            // SignalPort are set to.
            return ((ContainerBase)container).GetQualifiedName(false);
        }

        /// <summary>
        /// Returns the port so the constructor can read its element or operation from
        /// InterfaceValue right away.
        /// </summary>
        private PortValue AddPort(string name, InterfaceType type)
        {
            var port = new PortValue { Name = name };
            SensorSwc.Ports.Add(port);
            port.SetInterface(type);
            return port;
        }

        private RunnableValue AddCaller(InternalBehaviourEntityValue behaviour, string name)
        {
            // Name and Symbol are the same string, so for example the symbol of RunLampFast is
            // RunLampFast. The access is named after the operation.
            var runnable = new RunnableValue { Name = name, Symbol = name };
            behaviour.Runnables.Add(runnable);
            runnable.OperationAccesses.Add(new OperationAccess { Name = SetLamp.Name, AssociatedOperation = SetLamp });
            return runnable;
        }

        private IOsTask AddTask(string name, long priority, EnumOsTaskSchedule schedule)
        {
            IOsTask task = Os.OsTask.AddNew(name);
            task.OsTaskPriority = priority;
            task.OsTaskSchedule = schedule;
            return task;
        }

        private static void MapRunnable(ISwComponentInstance instance, RunnableValue runnable, IOsTask task)
        {
            // RunnableRef takes the runnable's qualified name from the entity model, while
            // MappedToTaskRef takes the task's container path from PathOf. RTEEventRef and
            // PositionInTask are not set here.
            IRunnableEntityMapping mapping = instance.RunnableEntityMapping.AddNew(runnable.Name);
            mapping.RunnableRef = runnable.QualifiedName;
            mapping.MappedToTaskRef = PathOf(task);
        }
    }
}
