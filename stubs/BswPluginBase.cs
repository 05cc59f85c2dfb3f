// Stand-in for the host application's API (BSW plug-in helpers): they work on the in-memory model
// of the stand-in, with only the members that the plug-in, the example and the tests use.
using System.Collections.Generic;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EcuConfigurations.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;

namespace torneTec.SystemDesk.Libraries.BSWPluginBase
{
    public static class MessageLinkHelper
    {
        public static string GenerateMessageLink(IModuleContainer container)
        {
            return MessageForwarder.EncodeParameterLinkInfo("ecuc", ((ContainerBase)container).GetQualifiedName(false));
        }

        public static string GetParameterValueLink(System.Guid sourceGuid)
        {
            return MessageForwarder.EncodeParameterLinkInfo("guid", sourceGuid.ToString());
        }
    }

    /// <summary>Tasks of BSW main functions through the RTE's runnable-to-task mapping.</summary>
    public static class BswcHelper
    {
        public const string OsDefinition = "/AUTOSAR/Os";
        public const string RteDefinition = "/AUTOSAR/Rte";

        /// <summary>The Os task that the Rte maps the runnable to, or null.</summary>
        public static EcuConfigurationContainer GetOsTaskForMainFunction(EcuConfiguration ecu, RunnableValue runnable)
        {
            Module rte = ecu.FindModule(RteDefinition);
            if (rte == null)
            {
                return null;
            }
            string runnableRef = runnable.QualifiedName;
            ContainerBase mapping = Lists(rte, "SwComponentInstance").SelectMany(instance => Lists(instance, "RunnableEntityMapping"))
                .FirstOrDefault(m => runnableRef == (string)m.GetValue("RunnableRef"));
            return mapping == null ? null : ecu.Resolve((string)mapping.GetValue("MappedToTaskRef")) as EcuConfigurationContainer;
        }

        /// <summary>
        /// Maps the runnable to the Os task of that name, made when missing, at the given position
        /// in the task, and returns the task.
        /// </summary>
        public static EcuConfigurationContainer MapMainFunctionToTask(RunnableValue runnable, string taskName, EcuConfiguration ecu, long positionInTask)
        {
            IContainerList tasks = (IContainerList)ecu.FindModule(OsDefinition).GetValue("OsTask");
            ContainerBase task = tasks.Items.FirstOrDefault(t => t.ShortName == taskName) ?? tasks.AddNewContainer(taskName);

            NamedEntity swc = (NamedEntity)runnable.Owner.Owner;
            IContainerList instances = (IContainerList)ecu.FindModule(RteDefinition).GetValue("SwComponentInstance");
            ContainerBase instance = instances.Items.FirstOrDefault(i => i.ShortName == swc.Name);
            if (instance == null)
            {
                instance = instances.AddNewContainer(swc.Name);
                instance.SetValue("SoftwareComponentInstanceRef", (string)swc.QualifiedName);
            }
            ContainerBase mapping = ((IContainerList)instance.GetValue("RunnableEntityMapping")).AddNewContainer(runnable.Name);
            mapping.SetValue("RunnableRef", (string)runnable.QualifiedName);
            mapping.SetValue("MappedToTaskRef", task.GetQualifiedName(false));
            mapping.SetValue("PositionInTask", positionInTask);
            return task;
        }

        /// <summary>Sets the period, in seconds, that the task is activated with.</summary>
        public static void SetTaskSampleTime(EcuConfigurationContainer task, double sampleTime)
        {
            ((ContainerBase)task).SetValue("Period", sampleTime);
        }

        private static IEnumerable<ContainerBase> Lists(ContainerBase container, string name)
        {
            return ((IContainerList)container.GetValue(name)).Items;
        }
    }
}

namespace torneTec.SystemDesk.Libraries.BSWPluginBase.Automation
{
    public static class AutomationHelper
    {
        public class AutomationObjects
        {
            public IApplication SystemDesk { get; set; }

            public IModuleConfiguration ModuleConfig { get; set; }

            public IEcuConfiguration EcuConfig { get; set; }

            public ICompositionValue EcuSwComposition { get; set; }

            public IProjectLibrary ProjectLibrary { get; set; }

            public IArSystem System { get; set; }
        }

        public static AutomationObjects InitializeAutomationVars(IModuleConfiguration moduleConfig)
        {
            EcuConfiguration ecu = ((ModuleConfiguration)moduleConfig).Module.EcuConfiguration;
            return new AutomationObjects
            {
                SystemDesk = ecu.Project.Application,
                ModuleConfig = moduleConfig,
                EcuConfig = AutomationEntityBase.Wrap<IEcuConfiguration>(ecu),
                EcuSwComposition = AutomationEntityBase.Wrap<ICompositionValue>(ecu.Ecu.Composition),
                ProjectLibrary = AutomationEntityBase.Wrap<IProjectLibrary>(ecu.Project.Library),
                System = AutomationEntityBase.Wrap<IArSystem>(ecu.Project.System)
            };
        }

        /// <summary>The component of the implementation that the module's ImplementationRef names.</summary>
        public static IAtomicSoftwareComponentValue GetExistingAtomicSwc(IModuleConfiguration moduleConfig)
        {
            var implementation = moduleConfig == null ? null : moduleConfig.ModuleDescription as AutomationEntityBase;
            return implementation == null ? null : AutomationEntityBase.Wrap<IAtomicSoftwareComponentValue>(implementation.EntityObject.Owner.Owner);
        }

        public static string GetQualifiedName(IAutomationBase element)
        {
            return ((NamedEntity)((AutomationEntityBase)element).EntityObject).QualifiedName;
        }

        public static LibraryInterfaceType GetInterfaceType(IBaseOfInterface intf)
        {
            var type = ((Entities.SoftwareSystems.Interface.InterfaceValue)((AutomationEntityBase)intf).EntityObject).LibraryElementLink;
            return type == null ? null : new LibraryInterfaceType(type);
        }

        /// <summary>Gives the port a value of the interface type, as a required or provided port.</summary>
        public static void AddInterfaceToPort(LibraryInterfaceType type, IPortValue port, bool required)
        {
            PortValue entity = (PortValue)((AutomationEntityBase)port).EntityObject;
            entity.IsProvided = !required;
            entity.SetInterface(type.Type);
        }

        /// <summary>The required (or provided) ports of the ECU's components that have the interface type.</summary>
        public static Dictionary<IPortValue, IAtomicSoftwareComponentValue> GetPortsOfSwcsWithInterface(IEcuConfiguration ecuConfig, LibraryInterfaceType type, bool required)
        {
            var ports = new Dictionary<IPortValue, IAtomicSoftwareComponentValue>();
            EcuConfiguration ecu = (EcuConfiguration)((AutomationEntityBase)ecuConfig).EntityObject;
            foreach (AtomicSwcValue swc in ecu.Ecu.Composition.AtomicSoftwareComponents)
            {
                foreach (PortValue port in swc.Ports.Where(p => p.InterfaceValue != null && p.InterfaceValue.LibraryElementLink == type.Type && p.IsProvided != required))
                {
                    ports.Add(AutomationEntityBase.Wrap<IPortValue>(port), AutomationEntityBase.Wrap<IAtomicSoftwareComponentValue>(swc));
                }
            }
            return ports;
        }
    }
}
