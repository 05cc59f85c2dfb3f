// Stand-in for the host application's API (automation facade): one wrapper object per entity of
// the in-memory model, with only the members that the plug-in, the example and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using E = torneTec.SystemDesk.Entities;
using Typed = torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using Intf = torneTec.SystemDesk.Entities.SoftwareSystems.Interface;

namespace torneTec.SystemDesk.Components.AutomationFacade
{
    public enum ArgumentMode { In, Out, InOut }

    public enum InterfaceClass { P, R }

    public enum BasicSoftwareComponent { BasicSwComponent, Abstraction }

    public enum LibraryLinkState { Linked, IntactCopy, Detached }

    public enum OperationAccessType { Direct }

    public enum CodeType { SourceCode }

    public interface IAutomationBase
    {
    }

    public interface IAutomationBaseInternal
    {
        object Entity { get; }
    }

    public interface IApplication : IAutomationBase
    {
        int VersionMajorNumber { get; }
        int VersionMinorNumber { get; }
        int VersionMaintenanceNumber { get; }
        int VersionBuildNumber { get; }
    }

    /// <summary>The application object of the stand-in host.</summary>
    public class HostApplication : IApplication
    {
        public int VersionMajorNumber { get { return 1; } }
        public int VersionMinorNumber { get { return 0; } }
        public int VersionMaintenanceNumber { get { return 0; } }
        public int VersionBuildNumber { get { return 0; } }
    }

    /// <summary>The wrapper of one entity; Wrap gives the same wrapper for the same entity.</summary>
    public abstract class AutomationEntityBase : IAutomationBase, IAutomationBaseInternal
    {
        protected AutomationEntityBase(BaseElement entity)
        {
            EntityObject = entity;
        }

        public BaseElement EntityObject { get; private set; }

        public object Entity
        {
            get { return EntityObject; }
        }

        public string Name
        {
            get { return ((NamedEntity)EntityObject).Name; }
        }

        /// <summary>The owning collection, or the owning object where there is no collection.</summary>
        public virtual IAutomationBase Parent
        {
            get { return null; }
        }

        public override bool Equals(object obj)
        {
            AutomationEntityBase other = obj as AutomationEntityBase;
            return other != null && ReferenceEquals(other.EntityObject, EntityObject);
        }

        public override int GetHashCode()
        {
            return EntityObject.GetHashCode();
        }

        public static T Wrap<T>(BaseElement entity) where T : class
        {
            if (entity == null)
            {
                return null;
            }
            if (entity.Wrapper == null)
            {
                entity.Wrapper = Create(entity);
            }
            return (T)entity.Wrapper;
        }

        private static object Create(BaseElement e)
        {
            if (e is DataElementValue) return new DataElementValueAutomation((DataElementValue)e);
            if (e is OperationValue) return new OperationValueAutomation((OperationValue)e);
            if (e is OperationArgumentValue) return new OperationArgumentAutomation((OperationArgumentValue)e);
            if (e is Intf.SenderReceiverInterfaceValue) return new SenderReceiverInterfaceValue(null, (Intf.SenderReceiverInterfaceValue)e);
            if (e is Intf.ClientServerInterfaceValue) return new ClientServerInterfaceValue(null, (Intf.ClientServerInterfaceValue)e);
            if (e is PortValue) return new PortValueAutomation((PortValue)e);
            if (e is AtomicSwcValue) return new AtomicSwcAutomation((AtomicSwcValue)e);
            if (e is AtomicSwcType) return new AtomicSwcTypeAutomation((AtomicSwcType)e);
            if (e is InternalBehaviourEntityValue) return new InternalBehaviorAutomation((InternalBehaviourEntityValue)e);
            if (e is RunnableValue) return new RunnableAutomation((RunnableValue)e);
            if (e is OperationInvokedEventValue) return new OperationInvokedEventAutomation((OperationInvokedEventValue)e);
            if (e is RteEventValue) return new RteEventAutomation((RteEventValue)e);
            if (e is OperationAccess) return new OperationAccessAutomation((OperationAccess)e);
            if (e is DataAccess) return new DataAccessAutomation((DataAccess)e);
            if (e is ImplementationValue) return new ImplementationAutomation((ImplementationValue)e);
            if (e is CodeDescriptor) return new CodeDescriptorAutomation((CodeDescriptor)e);
            if (e is CodeFile) return new CodeFileAutomation((CodeFile)e);
            if (e is E.EcuConfigurations.EcuConfiguration) return new EcuConfigurationAutomation((E.EcuConfigurations.EcuConfiguration)e);
            if (e is E.EcuConfigurations.BswConnection) return new BswConnectionAutomation((E.EcuConfigurations.BswConnection)e);
            if (e is EcuInstance) return new EcuInstanceAutomation((EcuInstance)e);
            if (e is CompositionValue) return new CompositionAutomation((CompositionValue)e);
            if (e is ArSystem) return new ArSystemAutomation((ArSystem)e);
            if (e is LibraryFolder) return new LibraryFolderAutomation((LibraryFolder)e);
            if (e is Intf.SenderReceiverInterfaceType) return new SenderReceiverInterfaceTypeAutomation((Intf.SenderReceiverInterfaceType)e);
            if (e is Intf.ClientServerInterfaceType) return new ClientServerInterfaceTypeAutomation((Intf.ClientServerInterfaceType)e);
            if (e is Typed.DataElementPrototype) return new DataElementPartAutomation((Typed.DataElementPrototype)e);
            if (e is Typed.OperationPrototype) return new OperationPartAutomation((Typed.OperationPrototype)e);
            if (e is Typed.ArgumentPrototype) return new ArgumentPartAutomation((Typed.ArgumentPrototype)e);
            throw new ArgumentException("No automation object for " + e.GetType().Name);
        }
    }

    /// <summary>A collection of automation objects over a list of entities.</summary>
    public class AutomationCollection<T> : IAutomationBase, IEnumerable<T> where T : class
    {
        private readonly Func<IList> entities;
        private readonly Func<string, BaseElement> create;

        public AutomationCollection(IAutomationBase parent, Func<IList> entities, Func<string, BaseElement> create = null)
        {
            Parent = parent;
            this.entities = entities;
            this.create = create;
        }

        public IAutomationBase Parent { get; private set; }

        public T[] Elements
        {
            get { return entities().Cast<BaseElement>().Select(AutomationEntityBase.Wrap<T>).ToArray(); }
        }

        public int Count
        {
            get { return entities().Count; }
        }

        public T Item(string name)
        {
            return Elements.FirstOrDefault(e => ((AutomationEntityBase)(object)e).Name == name);
        }

        public T Add(string name)
        {
            return AddEntity(create(name));
        }

        protected T AddEntity(BaseElement entity)
        {
            entities().Add(entity);
            return AutomationEntityBase.Wrap<T>(entity);
        }

        public void Remove(T item)
        {
            entities().Remove(((AutomationEntityBase)(object)item).EntityObject);
        }

        public void RemoveAt(int index)
        {
            entities().RemoveAt(index);
        }

        public int IndexOf(T item)
        {
            return Array.IndexOf(Elements, item);
        }

        public bool Contains(T item)
        {
            return Elements.Contains(item);
        }

        public void Clear()
        {
            entities().Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Elements).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface IDataElementValues : IAutomationBase
    {
        IAutomationBase Parent { get; }
        IDataElementValue[] Elements { get; }
        IDataElementValue Item(string name);
    }

    public interface IOperationValues : IAutomationBase
    {
        IAutomationBase Parent { get; }
        IOperationValue[] Elements { get; }
        IOperationValue Item(string name);
    }

    public interface IOperationArgumentValues : IAutomationBase
    {
        int Count { get; }
        IOperationArgumentValue[] Elements { get; }
    }

    public class DataElementValues : AutomationCollection<IDataElementValue>, IDataElementValues
    {
        public DataElementValues(IAutomationBase parent, Func<IList> entities) : base(parent, entities) { }
    }

    public class OperationValues : AutomationCollection<IOperationValue>, IOperationValues
    {
        public OperationValues(IAutomationBase parent, Func<IList> entities) : base(parent, entities) { }
    }

    public class OperationArgumentValues : AutomationCollection<IOperationArgumentValue>, IOperationArgumentValues
    {
        public OperationArgumentValues(IAutomationBase parent, Func<IList> entities) : base(parent, entities) { }
    }

    public interface IDataElementValue : IAutomationBase
    {
        string Name { get; }
        bool IsRequired { get; }
        DataTypeValue Type { get; }
        IAutomationBase Parent { get; }
    }

    public interface IOperationValue : IAutomationBase
    {
        string Name { get; }
        bool IsRequired { get; }
        bool IsProvided { get; }
        IOperationArgumentValues Arguments { get; }
        IAutomationBase Parent { get; }
    }

    public interface IOperationArgumentValue : IAutomationBase
    {
        string Name { get; }
        ArgumentMode ArgumentMode { get; }
        DataTypeValue DataType { get; }
    }

    internal static class Modes
    {
        public static ArgumentMode Of(ArgumentModeEnum mode)
        {
            return mode == ArgumentModeEnum.PIM_ARG_MODE_IN ? ArgumentMode.In : mode == ArgumentModeEnum.PIM_ARG_MODE_OUT ? ArgumentMode.Out : ArgumentMode.InOut;
        }

        public static bool IsProvided(BaseElement element)
        {
            return ((PortValue)element.Owner.Owner).IsProvided;
        }
    }

    public class DataElementValueAutomation : AutomationEntityBase, IDataElementValue
    {
        public DataElementValueAutomation(DataElementValue entity) : base(entity) { }

        public bool IsRequired { get { return !Modes.IsProvided(EntityObject); } }

        public DataTypeValue Type { get { return ((DataElementValue)EntityObject).DataType; } }

        public override IAutomationBase Parent
        {
            get { return Wrap<SenderReceiverInterfaceValue>(EntityObject.Owner).DataElements; }
        }
    }

    public class OperationValueAutomation : AutomationEntityBase, IOperationValue
    {
        public OperationValueAutomation(OperationValue entity) : base(entity) { }

        public bool IsRequired { get { return !IsProvided; } }

        public bool IsProvided { get { return Modes.IsProvided(EntityObject); } }

        public IOperationArgumentValues Arguments
        {
            get { return new OperationArgumentValues(this, () => ((OperationValue)EntityObject).Arguments); }
        }

        public override IAutomationBase Parent
        {
            get { return Wrap<ClientServerInterfaceValue>(EntityObject.Owner).Operations; }
        }
    }

    public class OperationArgumentAutomation : AutomationEntityBase, IOperationArgumentValue
    {
        public OperationArgumentAutomation(OperationArgumentValue entity) : base(entity) { }

        public ArgumentMode ArgumentMode { get { return Modes.Of(((OperationArgumentValue)EntityObject).ArgumentMode); } }

        public DataTypeValue DataType { get { return ((OperationArgumentValue)EntityObject).DataType; } }
    }

    public interface IBaseOfInterface : IAutomationBase
    {
        string Name { get; }
        InterfaceClass InterfaceMode { get; }
        IAutomationBase Parent { get; }
    }

    public interface ISenderReceiverInterfaceValue : IBaseOfInterface
    {
        IDataElementValues DataElements { get; }
    }

    public interface IClientServerInterfaceValue : IBaseOfInterface
    {
        IOperationValues Operations { get; }
    }

    public class SenderReceiverInterfaceValue : AutomationEntityBase, ISenderReceiverInterfaceValue
    {
        public SenderReceiverInterfaceValue(IApplication application, Intf.SenderReceiverInterfaceValue entity) : base(entity) { }

        public InterfaceClass InterfaceMode { get { return ((PortValue)EntityObject.Owner).IsProvided ? InterfaceClass.P : InterfaceClass.R; } }

        public IDataElementValues DataElements
        {
            get { return new DataElementValues(this, () => ((Intf.SenderReceiverInterfaceValue)EntityObject).DataElements); }
        }

        public override IAutomationBase Parent { get { return Wrap<IPortValue>(EntityObject.Owner); } }
    }

    public class ClientServerInterfaceValue : AutomationEntityBase, IClientServerInterfaceValue
    {
        public ClientServerInterfaceValue(IApplication application, Intf.ClientServerInterfaceValue entity) : base(entity) { }

        public InterfaceClass InterfaceMode { get { return ((PortValue)EntityObject.Owner).IsProvided ? InterfaceClass.P : InterfaceClass.R; } }

        public IOperationValues Operations
        {
            get { return new OperationValues(this, () => ((Intf.ClientServerInterfaceValue)EntityObject).Operations); }
        }

        public override IAutomationBase Parent { get { return Wrap<IPortValue>(EntityObject.Owner); } }
    }

    public interface IPortValue : IAutomationBase
    {
        string Name { get; }
        IBaseOfInterface Interface { get; }
    }

    public class PortValueAutomation : AutomationEntityBase, IPortValue
    {
        public PortValueAutomation(PortValue entity) : base(entity) { }

        public IBaseOfInterface Interface { get { return Wrap<IBaseOfInterface>(((PortValue)EntityObject).InterfaceValue); } }
    }

    public interface IAtomicSoftwareComponentType : IAutomationBase
    {
        string Name { get; }
    }

    public class AtomicSwcTypeAutomation : AutomationEntityBase, IAtomicSoftwareComponentType
    {
        public AtomicSwcTypeAutomation(AtomicSwcType entity) : base(entity) { }
    }

    public interface IAtomicSoftwareComponentValue : IAutomationBase
    {
        string Name { get; }
        BasicSoftwareComponent Kind { get; set; }
        IAtomicSoftwareComponentType LibraryElementLink { get; }
        LibraryLinkState LibraryLinkState { get; set; }
        AutomationCollection<IPortValue> Ports { get; }
        AutomationCollection<IInternalBehaviorValue> InternalBehaviors { get; }
    }

    public class AtomicSwcAutomation : AutomationEntityBase, IAtomicSoftwareComponentValue
    {
        public AtomicSwcAutomation(AtomicSwcValue entity) : base(entity) { }

        private AtomicSwcValue Swc { get { return (AtomicSwcValue)EntityObject; } }

        public BasicSoftwareComponent Kind
        {
            get { return (BasicSoftwareComponent)Swc.Kind; }
            set { Swc.Kind = (SwcKind)value; }
        }

        public IAtomicSoftwareComponentType LibraryElementLink { get { return Wrap<IAtomicSoftwareComponentType>(Swc.LibraryElementLink); } }

        public LibraryLinkState LibraryLinkState
        {
            get { return (LibraryLinkState)Swc.LibraryLinkState; }
            set { Swc.LibraryLinkState = (LinkState)value; }
        }

        public AutomationCollection<IPortValue> Ports
        {
            get { return new AutomationCollection<IPortValue>(this, () => Swc.Ports, name => new PortValue { Name = name }); }
        }

        public AutomationCollection<IInternalBehaviorValue> InternalBehaviors
        {
            get { return new AutomationCollection<IInternalBehaviorValue>(this, () => Swc.InternalBehaviors, name => new InternalBehaviourEntityValue { Name = name }); }
        }
    }

    public interface IRteEventValue : IAutomationBase
    {
        string Name { get; }
    }

    public interface IOperationInvokedEventValue : IRteEventValue
    {
        IOperationValue AssociatedElement { get; }
    }

    public class RteEventAutomation : AutomationEntityBase, IRteEventValue
    {
        public RteEventAutomation(RteEventValue entity) : base(entity) { }
    }

    public class OperationInvokedEventAutomation : RteEventAutomation, IOperationInvokedEventValue
    {
        public OperationInvokedEventAutomation(OperationInvokedEventValue entity) : base(entity) { }

        public IOperationValue AssociatedElement { get { return Wrap<IOperationValue>(((OperationInvokedEventValue)EntityObject).AssociatedOperation); } }
    }

    public class RteEvents : AutomationCollection<IRteEventValue>
    {
        public RteEvents(InternalBehaviourEntityValue ib) : base(Wrap(ib), () => ib.RteEvents) { }

        private static IAutomationBase Wrap(InternalBehaviourEntityValue ib)
        {
            return AutomationEntityBase.Wrap<IAutomationBase>(ib);
        }

        public IOperationInvokedEventValue AddOperationInvokedEvent(string name, IOperationValue operation)
        {
            var entity = new OperationInvokedEventValue { Name = name, AssociatedOperation = (OperationValue)((AutomationEntityBase)operation).EntityObject };
            return (IOperationInvokedEventValue)AddEntity(entity);
        }
    }

    public interface IInternalBehaviorValue : IAutomationBase
    {
        string Name { get; }
        AutomationCollection<IRunnableValue> Runnables { get; }
        RteEvents RteEvents { get; }
        AutomationCollection<IImplementationValue> Implementations { get; }
    }

    public class InternalBehaviorAutomation : AutomationEntityBase, IInternalBehaviorValue
    {
        public InternalBehaviorAutomation(InternalBehaviourEntityValue entity) : base(entity) { }

        private InternalBehaviourEntityValue Ib { get { return (InternalBehaviourEntityValue)EntityObject; } }

        public AutomationCollection<IRunnableValue> Runnables
        {
            get { return new AutomationCollection<IRunnableValue>(this, () => Ib.Runnables, name => new RunnableValue { Name = name }); }
        }

        public RteEvents RteEvents { get { return new RteEvents(Ib); } }

        public AutomationCollection<IImplementationValue> Implementations
        {
            get { return new AutomationCollection<IImplementationValue>(this, () => Ib.Implementations, name => new ImplementationValue { Name = name }); }
        }
    }

    public interface IOperationAccessValue : IAutomationBase
    {
        IOperationValue AssociatedOperation { get; }
        OperationAccessType AccessType { get; set; }
        double Timeout { get; set; }
    }

    public class OperationAccessAutomation : AutomationEntityBase, IOperationAccessValue
    {
        public OperationAccessAutomation(OperationAccess entity) : base(entity) { }

        private OperationAccess Access { get { return (OperationAccess)EntityObject; } }

        public IOperationValue AssociatedOperation { get { return Wrap<IOperationValue>(Access.AssociatedOperation); } }

        public OperationAccessType AccessType
        {
            get { return (OperationAccessType)Access.AccessType; }
            set { Access.AccessType = (AccessKind)value; }
        }

        public double Timeout
        {
            get { return Access.Timeout; }
            set { Access.Timeout = value; }
        }
    }

    public class OperationAccesses : AutomationCollection<IOperationAccessValue>
    {
        public OperationAccesses(IAutomationBase parent, RunnableValue runnable) : base(parent, () => runnable.OperationAccesses) { }

        public IOperationAccessValue Add(IOperationValue operation)
        {
            var op = (OperationValue)((AutomationEntityBase)operation).EntityObject;
            return AddEntity(new OperationAccess { Name = op.Name, AssociatedOperation = op });
        }
    }

    public interface IDataAccessValue : IAutomationBase
    {
        IDataElementValue AssociatedInterfaceElement { get; }
    }

    public class DataAccessAutomation : AutomationEntityBase, IDataAccessValue
    {
        public DataAccessAutomation(DataAccess entity) : base(entity) { }

        public IDataElementValue AssociatedInterfaceElement { get { return Wrap<IDataElementValue>(((DataAccess)EntityObject).AssociatedElement); } }
    }

    public class DataAccesses : AutomationCollection<IDataAccessValue>
    {
        public DataAccesses(IAutomationBase parent, RunnableValue runnable) : base(parent, () => runnable.DataAccesses) { }

        public IDataAccessValue Add(IDataElementValue element)
        {
            var de = (DataElementValue)((AutomationEntityBase)element).EntityObject;
            return AddEntity(new DataAccess { Name = de.Name, AssociatedElement = de });
        }
    }

    /// <summary>The events of the behaviour that start a runnable.</summary>
    public class TriggerEvents : AutomationCollection<IRteEventValue>
    {
        private readonly RunnableValue runnable;

        public TriggerEvents(IAutomationBase parent, RunnableValue runnable)
            : base(parent, () => ((InternalBehaviourEntityValue)runnable.Owner).RteEvents.Where(e => e.RunnableValue == runnable).ToList())
        {
            this.runnable = runnable;
        }

        public void Add(IRteEventValue rteEvent)
        {
            ((RteEventValue)((AutomationEntityBase)rteEvent).EntityObject).RunnableValue = runnable;
        }
    }

    public interface IRunnableValue : IAutomationBase
    {
        string Name { get; }
        string Symbol { get; set; }
        bool CanBeInvokedConcurrently { get; set; }
        TriggerEvents TriggerEvents { get; }
        OperationAccesses OperationAccesses { get; }
        DataAccesses DataAccesses { get; }
        IAutomationBase Parent { get; }
    }

    public class RunnableAutomation : AutomationEntityBase, IRunnableValue
    {
        public RunnableAutomation(RunnableValue entity) : base(entity) { }

        private RunnableValue Runnable { get { return (RunnableValue)EntityObject; } }

        public string Symbol
        {
            get { return Runnable.Symbol; }
            set { Runnable.Symbol = value; }
        }

        public bool CanBeInvokedConcurrently
        {
            get { return Runnable.CanBeInvokedConcurrently; }
            set { Runnable.CanBeInvokedConcurrently = value; }
        }

        public TriggerEvents TriggerEvents { get { return new TriggerEvents(this, Runnable); } }

        public OperationAccesses OperationAccesses { get { return new OperationAccesses(this, Runnable); } }

        public DataAccesses DataAccesses { get { return new DataAccesses(this, Runnable); } }

        public override IAutomationBase Parent { get { return Wrap<IInternalBehaviorValue>(Runnable.Owner).Runnables; } }
    }

    public interface ICodeFileReference : IAutomationBase
    {
        ICodeFileTool Tool { get; }
        void AddNewTool();
    }

    public interface ICodeFileTool
    {
        string Name { get; set; }
    }

    public class CodeFileAutomation : AutomationEntityBase, ICodeFileReference, ICodeFileTool
    {
        public CodeFileAutomation(CodeFile entity) : base(entity) { }

        public ICodeFileTool Tool { get { return ((CodeFile)EntityObject).ToolName == null ? null : this; } }

        public void AddNewTool()
        {
            ((CodeFile)EntityObject).ToolName = "";
        }

        string ICodeFileTool.Name
        {
            get { return ((CodeFile)EntityObject).ToolName; }
            set { ((CodeFile)EntityObject).ToolName = value; }
        }
    }

    public interface ICodeDescriptor : IAutomationBase
    {
        CodeType CodeType { get; set; }
        AutomationCollection<ICodeFileReference> CodeFileURIs { get; }
    }

    public class CodeDescriptorAutomation : AutomationEntityBase, ICodeDescriptor
    {
        public CodeDescriptorAutomation(CodeDescriptor entity) : base(entity) { }

        public CodeType CodeType
        {
            get { return (CodeType)((CodeDescriptor)EntityObject).CodeType; }
            set { ((CodeDescriptor)EntityObject).CodeType = (int)value; }
        }

        public AutomationCollection<ICodeFileReference> CodeFileURIs
        {
            get { return new AutomationCollection<ICodeFileReference>(this, () => ((CodeDescriptor)EntityObject).Files, uri => new CodeFile { Name = uri }); }
        }
    }

    public interface IIdeProjectConfig
    {
        string WorkingDirectory { get; set; }
    }

    public interface IImplementationValue : IAutomationBase
    {
        string Name { get; }
        AutomationCollection<ICodeDescriptor> CodeDescriptors { get; }
        IIdeProjectConfig IdeProjectConfig { get; }
        void AddNewIdeProjectConfig();
        IAutomationBase Parent { get; }
    }

    public class ImplementationAutomation : AutomationEntityBase, IImplementationValue, IIdeProjectConfig
    {
        public ImplementationAutomation(ImplementationValue entity) : base(entity) { }

        private ImplementationValue Impl { get { return (ImplementationValue)EntityObject; } }

        public AutomationCollection<ICodeDescriptor> CodeDescriptors
        {
            get { return new AutomationCollection<ICodeDescriptor>(this, () => Impl.CodeDescriptors, name => new CodeDescriptor { Name = name }); }
        }

        public IIdeProjectConfig IdeProjectConfig { get { return Impl.IdeProjectConfig == null ? null : this; } }

        public void AddNewIdeProjectConfig()
        {
            Impl.IdeProjectConfig = new IdeProjectConfig { Owner = Impl };
        }

        string IIdeProjectConfig.WorkingDirectory
        {
            get { return Impl.IdeProjectConfig.WorkingDirectory; }
            set { Impl.IdeProjectConfig.WorkingDirectory = value; }
        }

        public override IAutomationBase Parent { get { return Wrap<IInternalBehaviorValue>(Impl.Owner).Implementations; } }
    }

    public interface IModuleConfiguration : IAutomationBase
    {
        string Name { get; }
        IAutomationBase ModuleDescription { get; }
    }

    /// <summary>The automation object of a module configuration of the ECU configuration.</summary>
    public class ModuleConfiguration : IModuleConfiguration, IAutomationBaseInternal
    {
        private ModuleConfiguration(Module module)
        {
            Module = module;
        }

        public static ModuleConfiguration Of(Module module)
        {
            if (module.Wrapper == null)
            {
                module.Wrapper = new ModuleConfiguration(module);
            }
            return (ModuleConfiguration)module.Wrapper;
        }

        public Module Module { get; private set; }

        public object Entity { get { return Module; } }

        public string Name { get { return Module.ShortName; } }

        /// <summary>The implementation that the module's ImplementationRef names, or null.</summary>
        public IAutomationBase ModuleDescription
        {
            get { return AutomationEntityBase.Wrap<IAutomationBase>(Module.EcuConfiguration.Resolve(Module.ImplementationRef) as ImplementationValue); }
        }
    }

    public interface IBswConnection : IAutomationBase
    {
        IPortValue FirstPort { get; }
        IPortValue SecondPort { get; }
    }

    public class BswConnectionAutomation : AutomationEntityBase, IBswConnection
    {
        public BswConnectionAutomation(E.EcuConfigurations.BswConnection entity) : base(entity) { }

        public IPortValue FirstPort { get { return Wrap<IPortValue>(((E.EcuConfigurations.BswConnection)EntityObject).FirstPort); } }

        public IPortValue SecondPort { get { return Wrap<IPortValue>(((E.EcuConfigurations.BswConnection)EntityObject).SecondPort); } }
    }

    public class BswConnections : AutomationCollection<IBswConnection>
    {
        public BswConnections(IAutomationBase parent, E.EcuConfigurations.EcuConfiguration ecu) : base(parent, () => ecu.BswConnections) { }

        public IBswConnection Add(IPortValue first, IPortValue second)
        {
            return AddEntity(new E.EcuConfigurations.BswConnection
            {
                FirstPort = (PortValue)((AutomationEntityBase)first).EntityObject,
                SecondPort = (PortValue)((AutomationEntityBase)second).EntityObject
            });
        }
    }

    public class ModuleConfigurations
    {
        private readonly E.EcuConfigurations.EcuConfiguration ecu;

        public ModuleConfigurations(E.EcuConfigurations.EcuConfiguration ecu)
        {
            this.ecu = ecu;
        }

        public IAutomationBase Item(string name)
        {
            Module module = ecu.Modules.FirstOrDefault(m => m.ShortName == name);
            return module == null ? null : ModuleConfiguration.Of(module);
        }
    }

    public interface IEcuInstanceValue : IAutomationBase
    {
        string Name { get; }
    }

    public class EcuInstanceAutomation : AutomationEntityBase, IEcuInstanceValue
    {
        public EcuInstanceAutomation(EcuInstance entity) : base(entity) { }
    }

    public interface IEcuConfigurations : IAutomationBase
    {
        IAutomationBase Parent { get; }
    }

    public class EcuConfigurations : AutomationCollection<IEcuConfiguration>, IEcuConfigurations
    {
        public EcuConfigurations(EcuInstance ecu) : base(AutomationEntityBase.Wrap<IAutomationBase>(ecu), () => ecu.EcuConfigurations) { }
    }

    public interface IEcuConfiguration : IAutomationBase
    {
        string Name { get; }
        IAutomationBase Parent { get; }
        ModuleConfigurations ModuleConfigurations { get; }
        BswConnections BswConnections { get; }
        IAutomationBase[] GetAllSoftwareComponents();
        IInternalBehaviorValue GetSelectedInternalBehavior(IAtomicSoftwareComponentValue swc);
        IImplementationValue GetSelectedImplementation(IAtomicSoftwareComponentValue swc);
    }

    public class EcuConfigurationAutomation : AutomationEntityBase, IEcuConfiguration
    {
        public EcuConfigurationAutomation(E.EcuConfigurations.EcuConfiguration entity) : base(entity) { }

        private E.EcuConfigurations.EcuConfiguration Ecu { get { return (E.EcuConfigurations.EcuConfiguration)EntityObject; } }

        public override IAutomationBase Parent { get { return new EcuConfigurations(Ecu.Ecu); } }

        public ModuleConfigurations ModuleConfigurations { get { return new ModuleConfigurations(Ecu); } }

        public BswConnections BswConnections { get { return new BswConnections(this, Ecu); } }

        public IAutomationBase[] GetAllSoftwareComponents()
        {
            return Ecu.Ecu.Composition.AtomicSoftwareComponents.Select(Wrap<IAutomationBase>).ToArray();
        }

        public IInternalBehaviorValue GetSelectedInternalBehavior(IAtomicSoftwareComponentValue swc)
        {
            return swc.InternalBehaviors.Elements.FirstOrDefault();
        }

        public IImplementationValue GetSelectedImplementation(IAtomicSoftwareComponentValue swc)
        {
            IInternalBehaviorValue ib = GetSelectedInternalBehavior(swc);
            return ib == null ? null : ib.Implementations.Elements.FirstOrDefault();
        }
    }

    public interface ICompositionValue : IAutomationBase
    {
        AutomationCollection<IAtomicSoftwareComponentValue> AtomicSoftwareComponents { get; }
    }

    public class CompositionAutomation : AutomationEntityBase, ICompositionValue
    {
        public CompositionAutomation(CompositionValue entity) : base(entity) { }

        public AutomationCollection<IAtomicSoftwareComponentValue> AtomicSoftwareComponents
        {
            get { return new AutomationCollection<IAtomicSoftwareComponentValue>(this, () => ((CompositionValue)EntityObject).AtomicSoftwareComponents, name => new AtomicSwcValue { Name = name }); }
        }
    }

    public interface IArSystem : IAutomationBase
    {
        string Name { get; }
        bool IsValueLayerSynchron { get; }
    }

    public class ArSystemAutomation : AutomationEntityBase, IArSystem
    {
        public ArSystemAutomation(ArSystem entity) : base(entity) { }

        public bool IsValueLayerSynchron { get { return ((ArSystem)EntityObject).IsValueLayerSynchron; } }
    }

    public interface IDataElementPart : IAutomationBase
    {
        DataTypeValue Type { get; }
    }

    public interface IArgumentPart : IAutomationBase
    {
        ArgumentMode ArgumentMode { get; }
        DataTypeValue Type { get; }
    }

    public interface IOperationPart : IAutomationBase
    {
        AutomationCollection<IArgumentPart> Arguments { get; }
    }

    public class DataElementPartAutomation : AutomationEntityBase, IDataElementPart
    {
        public DataElementPartAutomation(Typed.DataElementPrototype entity) : base(entity) { }

        public DataTypeValue Type { get { return ((Typed.DataElementPrototype)EntityObject).DataType; } }
    }

    public class ArgumentPartAutomation : AutomationEntityBase, IArgumentPart
    {
        public ArgumentPartAutomation(Typed.ArgumentPrototype entity) : base(entity) { }

        public ArgumentMode ArgumentMode { get { return Modes.Of(((Typed.ArgumentPrototype)EntityObject).ArgumentMode); } }

        public DataTypeValue Type { get { return ((Typed.ArgumentPrototype)EntityObject).DataType; } }
    }

    public class OperationPartAutomation : AutomationEntityBase, IOperationPart
    {
        public OperationPartAutomation(Typed.OperationPrototype entity) : base(entity) { }

        public AutomationCollection<IArgumentPart> Arguments
        {
            get { return new AutomationCollection<IArgumentPart>(this, () => ((Typed.OperationPrototype)EntityObject).Arguments); }
        }
    }

    public interface ISenderReceiverInterfaceType : IAutomationBase
    {
        string Name { get; }
        AutomationCollection<IDataElementPart> DataElements { get; }
    }

    public interface IClientServerInterfaceType : IAutomationBase
    {
        string Name { get; }
        AutomationCollection<IOperationPart> Operations { get; }
    }

    public class SenderReceiverInterfaceTypeAutomation : AutomationEntityBase, ISenderReceiverInterfaceType
    {
        public SenderReceiverInterfaceTypeAutomation(Intf.SenderReceiverInterfaceType entity) : base(entity) { }

        public AutomationCollection<IDataElementPart> DataElements
        {
            get { return new AutomationCollection<IDataElementPart>(this, () => ((Intf.SenderReceiverInterfaceType)EntityObject).DataElements); }
        }
    }

    public class ClientServerInterfaceTypeAutomation : AutomationEntityBase, IClientServerInterfaceType
    {
        public ClientServerInterfaceTypeAutomation(Intf.ClientServerInterfaceType entity) : base(entity) { }

        public AutomationCollection<IOperationPart> Operations
        {
            get { return new AutomationCollection<IOperationPart>(this, () => ((Intf.ClientServerInterfaceType)EntityObject).Operations); }
        }
    }

    public interface ILibraryFolder : IAutomationBase
    {
        string Name { get; }
        AutomationCollection<ILibraryFolder> Folders { get; }
        AutomationCollection<ISenderReceiverInterfaceType> SenderReceiverInterfaces { get; }
        AutomationCollection<IClientServerInterfaceType> ClientServerInterfaces { get; }
    }

    public interface IProjectLibrary : ILibraryFolder
    {
    }

    public class LibraryFolderAutomation : AutomationEntityBase, IProjectLibrary
    {
        public LibraryFolderAutomation(LibraryFolder entity) : base(entity) { }

        private LibraryFolder Folder { get { return (LibraryFolder)EntityObject; } }

        public AutomationCollection<ILibraryFolder> Folders
        {
            get { return new AutomationCollection<ILibraryFolder>(this, () => Folder.Folders); }
        }

        public AutomationCollection<ISenderReceiverInterfaceType> SenderReceiverInterfaces
        {
            get { return new AutomationCollection<ISenderReceiverInterfaceType>(this, () => Folder.Elements.OfType<Intf.SenderReceiverInterfaceType>().ToList()); }
        }

        public AutomationCollection<IClientServerInterfaceType> ClientServerInterfaces
        {
            get { return new AutomationCollection<IClientServerInterfaceType>(this, () => Folder.Elements.OfType<Intf.ClientServerInterfaceType>().ToList()); }
        }
    }

    /// <summary>A library interface type, as the BSW helpers hand it on.</summary>
    public class LibraryInterfaceType
    {
        public LibraryInterfaceType(Intf.InterfaceType type)
        {
            Type = type;
        }

        public Intf.InterfaceType Type { get; private set; }
    }
}
