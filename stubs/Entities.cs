// Stand-in for the host application's API (entity layer of the software architecture): a plain
// in-memory model with only the members that the plug-in, the example and the tests use.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Basetypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;

namespace torneTec.SystemDesk.Entities.EntityFoundation.Core
{
    public interface IBaseElement
    {
        BaseElement Owner { get; }
    }

    public class BaseElement : IBaseElement
    {
        public BaseElement Owner { get; set; }

        /// <summary>The automation wrapper of this entity, made once.</summary>
        internal object Wrapper;

        /// <summary>The elements this one owns, walked to resolve qualified names.</summary>
        public virtual IEnumerable<BaseElement> OwnedElements
        {
            get { return Enumerable.Empty<BaseElement>(); }
        }

        public SoftwareSystems.Project Project
        {
            get
            {
                BaseElement e = this;
                while (e.Owner != null)
                {
                    e = e.Owner;
                }
                return e as SoftwareSystems.Project;
            }
        }
    }

    public interface INamedEntity
    {
        string Name { get; }
    }

    public class NamedEntity : BaseElement, INamedEntity
    {
        public string Name { get; set; }

        public Pathname QualifiedName
        {
            get
            {
                NamedEntity owner = Owner as NamedEntity;
                return new Pathname((owner != null ? (string)owner.QualifiedName : "") + "/" + Name);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A qualified name; converts to string and compares by value.</summary>
    public class Pathname
    {
        private readonly string path;

        public Pathname(string path)
        {
            this.path = path;
        }

        public static implicit operator string(Pathname name)
        {
            return name == null ? null : name.path;
        }

        public override bool Equals(object obj)
        {
            return obj != null && path == obj.ToString();
        }

        public override int GetHashCode()
        {
            return path.GetHashCode();
        }

        public override string ToString()
        {
            return path;
        }
    }
}

namespace torneTec.SystemDesk.Entities.EntityFoundation.Collections
{
    public interface IEntityList<T> : IList<T>
    {
    }

    /// <summary>A list that sets the owner of what is added to it.</summary>
    public class EntityList<T> : Collection<T>, IEntityList<T> where T : BaseElement
    {
        private readonly BaseElement owner;

        public EntityList(BaseElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }
    }

    public static class OwnedMembersExtension
    {
        public static bool Contains<T>(IEnumerable<T> members, object element)
        {
            return members.Any(m => ReferenceEquals(m, element));
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems
{
    /// <summary>The root of a project: its library and its system.</summary>
    public class Project : BaseElement
    {
        public Project(string systemName)
        {
            Library = new LibraryFolder { Name = "Library", Owner = this };
            System = new ArSystem { Name = systemName, Owner = this };
        }

        public LibraryFolder Library { get; private set; }

        public ArSystem System { get; private set; }

        public Components.AutomationFacade.IApplication Application { get; } = new Components.AutomationFacade.HostApplication();

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return new BaseElement[] { Library, System }; }
        }

        /// <summary>Finds an entity by its qualified name, e.g. "/System/Ecu/Composition/Swc".</summary>
        public NamedEntity Find(string qualifiedName)
        {
            if (string.IsNullOrEmpty(qualifiedName) || !qualifiedName.StartsWith("/"))
            {
                return null;
            }
            BaseElement current = this;
            foreach (string segment in qualifiedName.Substring(1).Split('/'))
            {
                current = current.OwnedElements.FirstOrDefault(e => (e as INamedEntity) != null && ((INamedEntity)e).Name == segment);
                if (current == null)
                {
                    return null;
                }
            }
            return current as NamedEntity;
        }

        public IEnumerable<RunnableValue> AllRunnables
        {
            get
            {
                return System.Ecus.SelectMany(ecu => ecu.Composition.AtomicSoftwareComponents)
                    .SelectMany(swc => swc.InternalBehaviors).SelectMany(ib => ib.Runnables);
            }
        }
    }

    public class ArSystem : NamedEntity
    {
        public ArSystem()
        {
            Ecus = new EntityList<EcuInstance>(this);
            IsValueLayerSynchron = true;
        }

        public EntityList<EcuInstance> Ecus { get; private set; }

        public bool IsValueLayerSynchron { get; set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Ecus; }
        }
    }

    public class EcuInstance : NamedEntity
    {
        public EcuInstance()
        {
            Composition = new CompositionValue { Name = "Composition", Owner = this };
            EcuConfigurations = new EntityList<EcuConfiguration>(this);
        }

        public CompositionValue Composition { get; private set; }

        public EntityList<EcuConfiguration> EcuConfigurations { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return new BaseElement[] { Composition }.Concat(EcuConfigurations); }
        }
    }

    public class CompositionValue : NamedEntity
    {
        public CompositionValue()
        {
            AtomicSoftwareComponents = new EntityList<AtomicSwcValue>(this);
        }

        public EntityList<AtomicSwcValue> AtomicSoftwareComponents { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return AtomicSoftwareComponents; }
        }
    }

    public enum SwcKind { BasicSwComponent, Abstraction }

    public enum LinkState { Linked, IntactCopy, Detached }

    public class AtomicSwcType : LibraryElement
    {
    }

    public class AtomicSwcValue : NamedEntity
    {
        public AtomicSwcValue()
        {
            Ports = new EntityList<PortValue>(this);
            InternalBehaviors = new EntityList<InternalBehaviourEntityValue>(this);
        }

        public SwcKind Kind { get; set; }

        public AtomicSwcType LibraryElementLink { get; set; }

        public LinkState LibraryLinkState { get; set; }

        public EntityList<PortValue> Ports { get; private set; }

        public EntityList<InternalBehaviourEntityValue> InternalBehaviors { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Ports.Cast<BaseElement>().Concat(InternalBehaviors); }
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Common
{
    public class LibraryElement : NamedEntity
    {
    }

    public class LibraryFolder : NamedEntity
    {
        public LibraryFolder()
        {
            Folders = new EntityList<LibraryFolder>(this);
            Elements = new EntityList<LibraryElement>(this);
        }

        public EntityList<LibraryFolder> Folders { get; private set; }

        /// <summary>Interface types, data types and component types of the folder.</summary>
        public EntityList<LibraryElement> Elements { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Folders.Cast<BaseElement>().Concat(Elements); }
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Basetypes
{
    /// <summary>A member of a structured data type.</summary>
    public class StructElement : NamedEntity
    {
        public DataTypeValue DataType { get; set; }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Datatype
{
    public enum BaseTypeEnum { UINT8, UINT16, UINT32, SINT8, SINT16, SINT32, FLOAT32, FLOAT64, BOOLEAN, STRUCT }

    public class DataTypeValue : LibraryElement
    {
        public DataTypeValue()
        {
            StructElements = new EntityList<StructElement>(this);
        }

        public BaseTypeEnum BaseType { get; set; }

        public int? ArrayWidth { get; set; }

        public EntityList<StructElement> StructElements { get; private set; }

        public IScaling Scaling { get; set; }
    }

    public interface IScaling
    {
        object PhysToInternalConversion { get; }

        object InternalToPhysConversion { get; }
    }

    public class Scaling : IScaling
    {
        public object PhysToInternalConversion { get; set; }

        public object InternalToPhysConversion { get; set; }
    }

    /// <summary>target = source * Lsb + Offset.</summary>
    public class LinearConversion
    {
        public double Lsb { get; set; }

        public double Offset { get; set; }
    }
}

namespace torneTec.SystemDesk.Entities.EntityFoundation.TypedElements
{
    public class DataElementPrototype : NamedEntity
    {
        public DataTypeValue DataType { get; set; }
    }

    public class ArgumentPrototype : NamedEntity
    {
        public ArgumentModeEnum ArgumentMode { get; set; }

        public DataTypeValue DataType { get; set; }
    }

    public class OperationPrototype : NamedEntity
    {
        public OperationPrototype()
        {
            Arguments = new EntityList<ArgumentPrototype>(this);
        }

        public EntityList<ArgumentPrototype> Arguments { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Arguments; }
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Interface
{
    public abstract class InterfaceType : LibraryElement
    {
    }

    public class SenderReceiverInterfaceType : InterfaceType
    {
        public SenderReceiverInterfaceType()
        {
            DataElements = new EntityList<DataElementPrototype>(this);
        }

        public EntityList<DataElementPrototype> DataElements { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return DataElements; }
        }
    }

    public class ClientServerInterfaceType : InterfaceType
    {
        public ClientServerInterfaceType()
        {
            Operations = new EntityList<OperationPrototype>(this);
        }

        public EntityList<OperationPrototype> Operations { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Operations; }
        }
    }

    /// <summary>The interface of a port: a value of a library interface type.</summary>
    public abstract class InterfaceValue : NamedEntity
    {
        public InterfaceType LibraryElementLink { get; set; }

        /// <summary>Makes the value of a library interface type, with one value per element.</summary>
        public static InterfaceValue Of(InterfaceType type)
        {
            var sr = type as SenderReceiverInterfaceType;
            if (sr != null)
            {
                var value = new SenderReceiverInterfaceValue { Name = type.Name, LibraryElementLink = type };
                foreach (var de in sr.DataElements)
                {
                    value.DataElements.Add(new DataElementValue { Name = de.Name, Prototype = de });
                }
                return value;
            }
            var cs = (ClientServerInterfaceType)type;
            var csValue = new ClientServerInterfaceValue { Name = type.Name, LibraryElementLink = type };
            foreach (var op in cs.Operations)
            {
                var opValue = new OperationValue { Name = op.Name };
                foreach (var arg in op.Arguments)
                {
                    opValue.Arguments.Add(new OperationArgumentValue { Name = arg.Name, ArgumentMode = arg.ArgumentMode, DataType = arg.DataType });
                }
                csValue.Operations.Add(opValue);
            }
            return csValue;
        }
    }

    public class SenderReceiverInterfaceValue : InterfaceValue
    {
        public SenderReceiverInterfaceValue()
        {
            DataElements = new EntityList<DataElementValue>(this);
        }

        public EntityList<DataElementValue> DataElements { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return DataElements; }
        }
    }

    public class ClientServerInterfaceValue : InterfaceValue
    {
        public ClientServerInterfaceValue()
        {
            Operations = new EntityList<OperationValue>(this);
        }

        public EntityList<OperationValue> Operations { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Operations; }
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Port
{
    public class PortValue : NamedEntity
    {
        public bool IsProvided { get; set; }

        public InterfaceValue InterfaceValue { get; private set; }

        public void SetInterface(InterfaceType type)
        {
            InterfaceValue = InterfaceValue.Of(type);
            InterfaceValue.Owner = this;
        }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return InterfaceValue == null ? Enumerable.Empty<BaseElement>() : new BaseElement[] { InterfaceValue }; }
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements
{
    public enum ArgumentModeEnum { PIM_ARG_MODE_IN, PIM_ARG_MODE_OUT, PIM_ARG_MODE_INOUT }

    /// <summary>A data element or operation of a port's interface.</summary>
    public interface IInterfaceElementValue
    {
        string Name { get; }
    }

    public class DataElementValue : NamedEntity, IInterfaceElementValue
    {
        public DataElementPrototype Prototype { get; set; }

        public DataTypeValue DataType
        {
            get { return Prototype.DataType; }
        }

        public int? ArrayWidth
        {
            get { return null; }
        }

        public IScaling Scaling
        {
            get { return DataType.Scaling; }
        }

        public bool CheckGetScaling()
        {
            return Scaling != null;
        }
    }

    public class OperationArgumentValue : NamedEntity
    {
        public ArgumentModeEnum ArgumentMode { get; set; }

        public DataTypeValue DataType { get; set; }

        public int? ArrayWidth
        {
            get { return null; }
        }

        public string Description { get; set; }

        public IScaling Scaling
        {
            get { return DataType.Scaling; }
        }

        public bool CheckGetScaling()
        {
            return Scaling != null;
        }
    }

    public class OperationValue : NamedEntity, IInterfaceElementValue
    {
        public OperationValue()
        {
            Arguments = new EntityList<OperationArgumentValue>(this);
        }

        public EntityList<OperationArgumentValue> Arguments { get; private set; }

        /// <summary>The runnables of the project that call this operation.</summary>
        public IEnumerable<RunnableValue> AccessingRunnables
        {
            get { return Project.AllRunnables.Where(r => r.OperationAccesses.Any(a => a.AssociatedOperation == this)).ToList(); }
        }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Arguments; }
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour
{
    public enum AccessKind { Direct }

    public class InternalBehaviourEntityValue : NamedEntity
    {
        public InternalBehaviourEntityValue()
        {
            Runnables = new EntityList<RunnableValue>(this);
            RteEvents = new EntityList<RteEventValue>(this);
            Implementations = new EntityList<ImplementationValue>(this);
        }

        public EntityList<RunnableValue> Runnables { get; private set; }

        public EntityList<RteEventValue> RteEvents { get; private set; }

        public EntityList<ImplementationValue> Implementations { get; private set; }

        public override IEnumerable<BaseElement> OwnedElements
        {
            get { return Runnables.Cast<BaseElement>().Concat(RteEvents).Concat(Implementations); }
        }
    }

    public class RunnableValue : NamedEntity
    {
        public RunnableValue()
        {
            OperationAccesses = new EntityList<OperationAccess>(this);
            DataAccesses = new EntityList<DataAccess>(this);
        }

        public string Symbol { get; set; }

        public bool CanBeInvokedConcurrently { get; set; }

        public EntityList<OperationAccess> OperationAccesses { get; private set; }

        public EntityList<DataAccess> DataAccesses { get; private set; }
    }

    public class RteEventValue : NamedEntity
    {
        public RunnableValue RunnableValue { get; set; }
    }

    public class OperationRelatedRteEventValue : RteEventValue
    {
        public OperationValue AssociatedOperation { get; set; }
    }

    public class OperationInvokedEventValue : OperationRelatedRteEventValue
    {
    }

    public class OperationAccess : NamedEntity
    {
        public OperationValue AssociatedOperation { get; set; }

        public AccessKind AccessType { get; set; }

        public double Timeout { get; set; }
    }

    public class DataAccess : NamedEntity
    {
        public DataElementValue AssociatedElement { get; set; }
    }

    public class ImplementationValue : NamedEntity
    {
        public ImplementationValue()
        {
            CodeDescriptors = new EntityList<CodeDescriptor>(this);
        }

        public EntityList<CodeDescriptor> CodeDescriptors { get; private set; }

        public IdeProjectConfig IdeProjectConfig { get; set; }
    }

    public class CodeDescriptor : NamedEntity
    {
        public CodeDescriptor()
        {
            Files = new EntityList<CodeFile>(this);
        }

        public int CodeType { get; set; }

        public EntityList<CodeFile> Files { get; private set; }
    }

    public class CodeFile : NamedEntity
    {
        public string ToolName { get; set; }
    }

    public class IdeProjectConfig : BaseElement
    {
        public string WorkingDirectory { get; set; }
    }
}
