// Stand-in for the host application's API (ECU-configuration store): modules and containers kept in
// memory, with the plug-in's typed module interfaces implemented at run time by emitted classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EcuConfigurations.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;

namespace torneTec.CmnEcuConfigBaseServices
{
    public enum PluginMessageMode { Batch, Interactive }

    [AttributeUsage(AttributeTargets.Interface)]
    public class DefinitionRefAttribute : Attribute
    {
        public DefinitionRefAttribute(string definitionRef)
        {
            DefinitionRef = definitionRef;
        }

        public string DefinitionRef { get; private set; }
    }

    public interface IModuleContainer
    {
        string GetName();

        object GetReferenceTarget(string reference);
    }

    public interface IModule : IModuleContainer
    {
    }

    /// <summary>What holds a container: a list of containers or a single sub-container slot.</summary>
    public interface IContainerSource
    {
        object Parent { get; }
    }

    public interface IContainers<T> : IEnumerable<T>
    {
        int Count { get; }

        T this[int index] { get; }

        T AddNew(string shortName);

        void Remove(T container);

        void RemoveAt(int index);

        T GetContainerByName(string shortName);
    }

    public interface IParameters<T> : IList<T>
    {
    }

    public class Parameters<T> : List<T>, IParameters<T>
    {
    }

    public class CustomStringAttribute
    {
        public CustomStringAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>A container of the ECU configuration; its parameters are stored by name.</summary>
    public class ContainerBase : EcuConfigurationContainer, IModuleContainer
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public ContainerBase()
        {
            SourceGuid = Guid.NewGuid();
            CustomStringAttributes = new List<CustomStringAttribute>();
        }

        public string ShortName { get; set; }

        public IContainerSource Parent { get; internal set; }

        public Guid SourceGuid { get; private set; }

        public List<CustomStringAttribute> CustomStringAttributes { get; private set; }

        public virtual EcuConfiguration EcuConfiguration
        {
            get { return ((ContainerBase)Parent.Parent).EcuConfiguration; }
        }

        public override string ARPath
        {
            get { return GetQualifiedName(false); }
        }

        public string GetName()
        {
            return ShortName;
        }

        public virtual string GetQualifiedName(bool withDefinition)
        {
            return ((ContainerBase)Parent.Parent).GetQualifiedName(withDefinition) + "/" + ShortName;
        }

        public object GetReferenceTarget(string reference)
        {
            return EcuConfiguration.Resolve(reference);
        }

        public override string ToString()
        {
            return ShortName;
        }

        /// <summary>A parameter, sub-container or container list by name; lists are made on first use.</summary>
        public object GetValue(string name)
        {
            PropertyInfo property = GetType().GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
            return property != null ? GetValue(name, property.PropertyType) : (values.ContainsKey(name) ? values[name] : null);
        }

        public void SetValue(string name, object value)
        {
            values[name] = value;
        }

        protected object GetValue(string name, Type type)
        {
            object value;
            if (!values.TryGetValue(name, out value))
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IContainers<>))
                {
                    value = Activator.CreateInstance(typeof(Containers<>).MakeGenericType(type.GetGenericArguments()), this);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IParameters<>))
                {
                    value = Activator.CreateInstance(typeof(Parameters<>).MakeGenericType(type.GetGenericArguments()));
                }
                else if (typeof(IModuleContainer).IsAssignableFrom(type))
                {
                    ContainerBase child = TypedViews.Create(type);
                    child.ShortName = name;
                    child.Parent = new SubContainerSlot(this);
                    value = child;
                }
                else if (type.IsValueType)
                {
                    value = Activator.CreateInstance(type);
                }
                values[name] = value;
            }
            return value;
        }

        /// <summary>The sub-containers, in the order of their lists.</summary>
        public IEnumerable<ContainerBase> Children
        {
            get
            {
                foreach (object value in values.Values)
                {
                    if (value is ContainerBase)
                    {
                        yield return (ContainerBase)value;
                    }
                    else if (value is IContainerList)
                    {
                        foreach (ContainerBase child in ((IContainerList)value).Items)
                        {
                            yield return child;
                        }
                    }
                }
            }
        }

        /// <summary>The parameters that hold a value, for printing.</summary>
        public IEnumerable<KeyValuePair<string, object>> Parameters
        {
            get { return values.Where(kvp => !(kvp.Value is ContainerBase) && !(kvp.Value is IContainerList)); }
        }

        private class SubContainerSlot : IContainerSource
        {
            public SubContainerSlot(ContainerBase owner)
            {
                Parent = owner;
            }

            public object Parent { get; private set; }
        }
    }

    /// <summary>A module configuration; it is the top container of its module.</summary>
    public class Module : ContainerBase, IModule
    {
        private EcuConfiguration ecuConfiguration;

        public string DefinitionRef { get; internal set; }

        public string ImplementationRef { get; set; }

        internal object Wrapper;

        public override EcuConfiguration EcuConfiguration
        {
            get { return ecuConfiguration; }
        }

        internal void SetEcuConfiguration(EcuConfiguration ecu)
        {
            ecuConfiguration = ecu;
        }

        public override string GetQualifiedName(bool withDefinition)
        {
            return "/" + ecuConfiguration.Name + "/" + ShortName;
        }
    }

    public interface IContainerList
    {
        IEnumerable<ContainerBase> Items { get; }

        ContainerBase AddNewContainer(string shortName);
    }

    public class Containers<T> : IContainers<T>, IContainerSource, IContainerList
    {
        private readonly List<T> items = new List<T>();

        public Containers(ContainerBase owner)
        {
            Parent = owner;
        }

        public object Parent { get; private set; }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerable<ContainerBase> Items
        {
            get { return items.Cast<ContainerBase>(); }
        }

        public T AddNew(string shortName)
        {
            return (T)(object)AddNewContainer(shortName);
        }

        public ContainerBase AddNewContainer(string shortName)
        {
            ContainerBase container = TypedViews.Create(typeof(T));
            container.ShortName = shortName;
            container.Parent = this;
            items.Add((T)(object)container);
            return container;
        }

        public void Remove(T container)
        {
            items.Remove(container);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public T GetContainerByName(string shortName)
        {
            return items.FirstOrDefault(c => ((ContainerBase)(object)c).ShortName == shortName);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Emits one class per module interface, derived from ContainerBase (Module for an IModule),
    /// with one public property per interface property, stored by name.
    /// </summary>
    public static class TypedViews
    {
        private static readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
        private static ModuleBuilder moduleBuilder;

        public static ContainerBase Create(Type view)
        {
            Type type;
            lock (types)
            {
                if (!types.TryGetValue(view, out type))
                {
                    type = Emit(view);
                    types.Add(view, type);
                }
            }
            return (ContainerBase)Activator.CreateInstance(type);
        }

        private static Type Emit(Type view)
        {
            if (moduleBuilder == null)
            {
                moduleBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("TypedViews"), AssemblyBuilderAccess.Run).DefineDynamicModule("TypedViews");
            }
            Type baseType = typeof(IModule).IsAssignableFrom(view) ? typeof(Module) : typeof(ContainerBase);
            TypeBuilder tb = moduleBuilder.DefineType(view.Name.Substring(1) + "View", TypeAttributes.Public | TypeAttributes.Class, baseType, new[] { view });
            MethodInfo get = typeof(ContainerBase).GetMethod("GetValue", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string), typeof(Type) }, null);
            MethodInfo set = typeof(ContainerBase).GetMethod("SetValue");
            MethodInfo typeOf = typeof(Type).GetMethod("GetTypeFromHandle");
            const MethodAttributes attributes = MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName;
            foreach (PropertyInfo p in view.GetProperties())
            {
                PropertyBuilder pb = tb.DefineProperty(p.Name, PropertyAttributes.None, p.PropertyType, null);
                MethodBuilder getter = tb.DefineMethod("get_" + p.Name, attributes, p.PropertyType, Type.EmptyTypes);
                ILGenerator il = getter.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, p.Name);
                il.Emit(OpCodes.Ldtoken, p.PropertyType);
                il.Emit(OpCodes.Call, typeOf);
                il.Emit(OpCodes.Call, get);
                il.Emit(OpCodes.Unbox_Any, p.PropertyType);
                il.Emit(OpCodes.Ret);
                pb.SetGetMethod(getter);
                tb.DefineMethodOverride(getter, p.GetGetMethod());
                if (p.CanWrite)
                {
                    MethodBuilder setter = tb.DefineMethod("set_" + p.Name, attributes, null, new[] { p.PropertyType });
                    il = setter.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldstr, p.Name);
                    il.Emit(OpCodes.Ldarg_1);
                    if (p.PropertyType.IsValueType)
                    {
                        il.Emit(OpCodes.Box, p.PropertyType);
                    }
                    il.Emit(OpCodes.Call, set);
                    il.Emit(OpCodes.Ret);
                    pb.SetSetMethod(setter);
                    tb.DefineMethodOverride(setter, p.GetSetMethod());
                }
            }
            return tb.CreateType();
        }
    }
}

namespace torneTec.SystemDesk.Entities.EcuConfigurations.Core
{
    public class EcuConfigurationContainer
    {
        public virtual string ARPath
        {
            get { return null; }
        }
    }
}

namespace torneTec.SystemDesk.Entities.EcuConfigurations
{
    using torneTec.CmnEcuConfigBaseServices;

    public class BswConnection : BaseElement
    {
        public PortValue FirstPort { get; set; }

        public PortValue SecondPort { get; set; }
    }

    /// <summary>An ECU configuration: its module configurations and BSW connections.</summary>
    public class EcuConfiguration : NamedEntity
    {
        public EcuConfiguration()
        {
            Modules = new List<Module>();
            BswConnections = new EntityList<BswConnection>(this);
        }

        public List<Module> Modules { get; private set; }

        public EntityList<BswConnection> BswConnections { get; private set; }

        public EcuInstance Ecu
        {
            get { return (EcuInstance)Owner; }
        }

        /// <summary>Adds a module configuration of the module that the interface T defines.</summary>
        public T AddModule<T>(string shortName)
        {
            Module module = (Module)TypedViews.Create(typeof(T));
            module.ShortName = shortName;
            module.DefinitionRef = DefinitionRefOf(typeof(T));
            module.SetEcuConfiguration(this);
            Modules.Add(module);
            return (T)(object)module;
        }

        public Module FindModule(string definitionRef)
        {
            return Modules.FirstOrDefault(m => m.DefinitionRef == definitionRef);
        }

        private static string DefinitionRefOf(Type view)
        {
            return ((DefinitionRefAttribute)view.GetCustomAttributes(typeof(DefinitionRefAttribute), false)[0]).DefinitionRef;
        }

        /// <summary>
        /// Resolves a qualified path to a container of any module of this configuration or to an
        /// entity of the software architecture.
        /// </summary>
        public object Resolve(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string prefix = "/" + Name + "/";
            if (path.StartsWith(prefix))
            {
                string[] segments = path.Substring(prefix.Length).Split('/');
                ContainerBase current = Modules.FirstOrDefault(m => m.ShortName == segments[0]);
                for (int i = 1; (i < segments.Length) && (current != null); i++)
                {
                    current = current.Children.FirstOrDefault(c => c.ShortName == segments[i]);
                }
                if (current != null)
                {
                    return current;
                }
            }
            return Project.Find(path);
        }
    }
}
