/*
 * Generates the C source and header of an IO hardware abstraction module from its model
 * configuration, then registers the written files on the module's implementation. The static entry
 * point builds a generator whose constructor checks the automation objects. Only if that passes
 * does the instance run CheckTaskRefs, AnalyzeGroups, CreateSignalMappings and CollectScalings to
 * fill one IoHwTokens object that both text templates render. AnalyzeGroups must come before
 * CreateSignalMappings because it fills signalToGroup, which the mapping reads. The steps share
 * the Success flag, which blocking errors clear and which gates file output, and two counter
 * fields that number the generated variable and counter names.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Libraries.BSWPluginBase;
using torneTec.SystemDesk.Libraries.BSWPluginBase.Automation;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Internal;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAbPlugin.Messages;
using SD = torneTec.SystemDesk.Entities;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb {

    /// <summary>
    /// Holds per-run state: the Success flag, the nrVariable and nrCounter name counters, and the
    /// signalToGroup map. None of these is reset inside the class, so generated names keep counting
    /// across every step of one run.
    /// </summary>
    public class IoHwAbCodeGenerator
    {

        /// <summary>
        /// Maps model base types to the platform type names written into the generated C code.
        /// GetPlatformType returns an empty string for any base type missing here, and callers
        /// treat that as having no platform type.
        /// </summary>
        private static readonly Dictionary<SD.SoftwareSystems.Datatype.BaseTypeEnum, string> baseTypeToPlatformType = new Dictionary<SD.SoftwareSystems.Datatype.BaseTypeEnum, string>() 
        {
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.UINT8, "uint8"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.UINT16, "uint16"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.UINT32, "uint32"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.SINT8, "sint8"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.SINT16, "sint16"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.SINT32, "sint32"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.FLOAT32, "float32"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.FLOAT64, "float64"},
            {SD.SoftwareSystems.Datatype.BaseTypeEnum.BOOLEAN, "boolean"}
        };
        
        private IIoHwAb iohw;
        private IOs os;
        private IRte rte;
        /// <summary>
        /// The initial true is overwritten in the constructor by the RTE setting.
        /// CreateSignalMappings uses it to mark client/server IN arguments as const.
        /// </summary>
        private bool constPointerForInArgs = true;
        /// <summary>
        /// Set only when a module configuration is passed in. Otherwise InitializeAutomationVars
        /// returns false before touching it, and the generation step never runs.
        /// </summary>
        private AutomationHelper.AutomationObjects automationObjects;

        /// <summary>
        /// Starts as the result of the constructor's checks. Later steps set it to false on
        /// blocking errors, and files are written only if it is still true when generation reaches
        /// the output stage. An exception while writing is reported but leaves it unchanged.
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Must be an absolute path, because it is turned into an absolute Uri when the files are
        /// registered. The directory is created if it does not exist.
        /// </summary>
        public string WorkingDir { get; set; }

        /// <summary>
        /// creates code for IOHW Abstraction
        /// </summary>
        public static IIoHwAb GenerateAbstractionCode(IIoHwAb iohw, IModuleConfiguration moduleConfig, string workingDir, IOs os, IRte rte, IDap dap = null, IDio dio = null) {
            // The constructor already runs the validation. WorkingDir is assigned by the
            // initializer after the constructor returns, which is early enough because the
            // constructor does not read it.
            IoHwAbCodeGenerator generator = new IoHwAbCodeGenerator(iohw, moduleConfig, os, rte) { WorkingDir = workingDir };
            if (generator.Success)
            {
                // Problems here are reported as submitted messages rather than exceptions, so
                // callers learn of failures only through those messages.
                generator.GenerateAbstractionCode();
            }
            // Returns the same iohw object that was passed in. The result of generation is not
            // part of the return value.
            return iohw;
        }
    
        public IoHwAbCodeGenerator(IIoHwAb iohw, IModuleConfiguration moduleConfig, IOs os, IRte rte) 
        {
            this.iohw = iohw;
            this.os = os;
            this.rte = rte;
            // Reads the RTE generation option here, so rte must not be null even when validation
            // later fails.
            this.constPointerForInArgs = rte.RteGeneration.RteUseConstPointerForInArguments;
            // Created empty here. AnalyzeGroups fills it, and CreateSignalMappings reads it to
            // attach each signal to its group.
            this.signalToGroup = new Dictionary<Object, IIoHwAbSignalGroup>();
            this.Success = InitializeAutomationVars(moduleConfig);
        }

        //lets get all the import stuff out of the way:)
        private bool InitializeAutomationVars(IModuleConfiguration moduleConfig)
        {
            // Only a non-null module configuration can supply the automation objects. A null one
            // is reported as no module selected.
            if (moduleConfig != null)
            {
                this.automationObjects = AutomationHelper.InitializeAutomationVars(moduleConfig);
            }
            else
            {
                new ErrNotSelectedModule().Submit();
                return false;
            }
            
            // The checks run in a fixed order and stop at the first failure, so only one of these
            // errors is submitted per call.
            if (this.automationObjects.SystemDesk == null)
            {
                new ErrSystemDeskApp().Submit();
                return false;
            }

            if (this.automationObjects.EcuSwComposition == null)
            {
                new ErrEcuSWC().Submit();
                return false;
            }

            return true;
        }

        private void GenerateAbstractionCode()
        {
            // One token object carries everything the .c and .h templates need. The ECU is reached
            // as the parent of the EcuConfig's parent, and the "as" cast leaves Ecu null if that
            // object is not an ECU instance.
            IoHwTokens tokens = new IoHwTokens()
            {
                IoHwAb = this.iohw,
                ModuleConfig = this.automationObjects.ModuleConfig,
                Application = this.automationObjects.SystemDesk,
				EcuConfig = this.automationObjects.EcuConfig,
                Ecu = ((IEcuConfigurations)automationObjects.EcuConfig.Parent).Parent as IEcuInstanceValue,
                System = automationObjects.System
            };

            // Generation needs an existing atomic software component. Without one it reports an
            // error and returns before any file is written, although Success is left as it was.
            var atomicSwc = AutomationHelper.GetExistingAtomicSwc(this.automationObjects.ModuleConfig);
            if (atomicSwc == null)
            {
                new ErrAtomicSwcDoesNotExist(this.automationObjects.ModuleConfig).Submit();
                return;
            }
            tokens.AtomicSwc = atomicSwc;
            // If the component is linked to a library element, the linked type is kept in the
            // tokens for the templates. The component's link state is then set to detached.
            if (atomicSwc.LibraryElementLink != null)
            {
                tokens.AtomicSwcType = atomicSwc.LibraryElementLink;
                atomicSwc.LibraryLinkState = LibraryLinkState.Detached;
            }

            //check taskrefs
            CheckTaskRefs();

            // Must run before CreateSignalMappings, because it fills signalToGroup, which the
            // mapping uses to attach signals to groups.
            tokens.Groups = AnalyzeGroups();

            tokens.SignalMapping = CreateSignalMappings(atomicSwc);

            // Only signals that made it into the mapping contribute scalings. Signals dropped for
            // lacking a platform type are not considered.
            tokens.Scalings = CollectScalings(tokens.SignalMapping.Values);

            // Any step above may have cleared Success. In that case no files are written and the
            // implementation is left untouched.
            if (this.Success)
            {
                try
                {
                    if (!Directory.Exists(this.WorkingDir))
                        Directory.CreateDirectory(this.WorkingDir);

                    // Both files are named after the module configuration. For a module named
                    // IoHwAb they become IoHwAb.c and IoHwAb.h in WorkingDir.
                    string sFileC = Path.Combine(this.WorkingDir, string.Format("{0}.c", tokens.ModuleConfig.Name));
                    string sFileH = Path.Combine(this.WorkingDir, string.Format("{0}.h", tokens.ModuleConfig.Name));

                    IoHwTemplateC templateC = new IoHwTemplateC(tokens);
                    string content = templateC.TransformText();
                    // WriteAllText replaces any existing file of the same name.
                    System.IO.File.WriteAllText(sFileC, content);

                    IoHwTemplateH templateH = new IoHwTemplateH(tokens);
                    content = templateH.TransformText();
                    System.IO.File.WriteAllText(sFileH, content);

                    List<string> filenames = new List<string>() { sFileC, sFileH };

                    // If the module description is not an implementation, the files are still
                    // written but are not registered anywhere.
                    var implementation = this.automationObjects.ModuleConfig.ModuleDescription as IImplementationValue;
                    if (implementation != null)
                    {
                        // All previous code descriptors are discarded and replaced by a single one
                        // named after the atomic software component.
                        implementation.CodeDescriptors.Clear();

                        var newCodeDescriptor = implementation.CodeDescriptors.Add(atomicSwc.Name);
                        newCodeDescriptor.CodeType = torneTec.SystemDesk.Components.AutomationFacade.CodeType.SourceCode;

                        var workingDirUri = new Uri(this.WorkingDir, UriKind.Absolute);
                        // The base for the relative working directory is the project root with a
                        // trailing slash. The slash makes MakeRelativeUri treat the root as a
                        // directory: a root of C:/proj and a WorkingDir of C:/proj/gen give "gen".
                        // Without a project (no application type), the base is WorkingDir itself.
                        var systemDeskUri = EnvironmentManager.ApplicationType != null
                                                ? new Uri(string.Concat(EnvironmentManager.ProjectRoot, "/"), UriKind.Absolute)
                                                : new Uri(workingDirUri.ToString());

                        if (implementation.IdeProjectConfig == null)
                        {
                            implementation.AddNewIdeProjectConfig();
                        }
                        // Checked again because adding a project config is not assumed to succeed.
                        // The relative working directory is only stored when a config is present.
                        if (implementation.IdeProjectConfig != null)
                        {
                            var relativePath = systemDeskUri.MakeRelativeUri(workingDirUri);
                            implementation.IdeProjectConfig.WorkingDirectory = relativePath.OriginalString;
                        }
                        foreach (string file in filenames)
                        {
                            // The trailing slash makes each file's URI relative to WorkingDir
                            // itself, so C:/proj/gen/IoHwAb.c is registered as just "IoHwAb.c".
                            var workingDirBaseUri = new Uri(string.Concat(this.WorkingDir, "/"), UriKind.Absolute);
                            var fileUri = new Uri(file, UriKind.Absolute);
                            var relativeFileUri = workingDirBaseUri.MakeRelativeUri(fileUri);

                            var newCodeFileReference = newCodeDescriptor.CodeFileURIs.Add(relativeFileUri.ToString());
                            // Each registered file gets a tool entry with a fixed tool name.
                            newCodeFileReference.AddNewTool();
                            newCodeFileReference.Tool.Name = "SystemDesk";
                        }
                    }

                    // Reached only when writing and registration raised no exception.
                    new InfoFileStorage(this.WorkingDir).Submit();

                }
                catch (Exception err) {
                    // Any exception from directory creation, template rendering, file writing or
                    // registration is reported with its message and stack trace. Success is not
                    // changed.
                    new ErrCodeGeneration(err.Message + "\n" + err.StackTrace).Submit();
                }

            }
        }

        private void CheckTaskRefs()
        {
            // Sender/receiver signals come first, then client/server signals. Both are handled
            // through the common container interface.
            List<IModuleContainer> containers = new List<IModuleContainer>();
            containers.AddRange(this.iohw.IoHwAbSignal.SenderReceiver);
            containers.AddRange(this.iohw.IoHwAbSignal.ClientServer);
            // The module configuration is looked up again by the IoHwAb name, not taken from
            // automationObjects. Without an atomic component for it, the task check is silently
            // skipped.
            IModuleConfiguration moduleConfig = this.automationObjects.EcuConfig.ModuleConfigurations.Item(this.iohw.GetName()) as IModuleConfiguration;
            var atomicSwc = AutomationHelper.GetExistingAtomicSwc(moduleConfig);
            if (atomicSwc == null) {
                return;
            }
            var internalBehavior = this.automationObjects.EcuConfig.GetSelectedInternalBehavior(atomicSwc);

            // Maps each sample function's qualified name to the AR path of the OS task that runs
            // the runnable of the same name. Later lookups index it directly with
            // SampleFunctionRef strings, so the keys must match that reference text.
            var mainFunctions = new Dictionary<string, string>();

            var ecuConfig = (SD.EcuConfigurations.EcuConfiguration)((IAutomationBaseInternal)this.automationObjects.EcuConfig).Entity;

            foreach (var sf in this.iohw.IoHwAbSampleFunction)
            {
                // Sample functions without a runnable of the same name are skipped and get no
                // entry in mainFunctions.
                var runnable = internalBehavior.Runnables.Item(sf.GetName());
                if (runnable != null)
                {
                    var container = BswcHelper.GetOsTaskForMainFunction(ecuConfig, (SD.SoftwareSystems.InternalBehaviour.RunnableValue)((IAutomationBaseInternal)runnable).Entity);
                    if (container != null)
                    {
                        var taskRef = container.ARPath;
                        mainFunctions.Add(((ContainerBase)sf).GetQualifiedName(false), taskRef);
                    }
                    else
                    {
                        // One runnable that is not mapped to a task aborts the whole check and
                        // clears Success. Groups after this point keep whatever task reference
                        // they already had.
                        new ErrRunnableNotMappedToTask().Submit();
                        this.Success = false;
                        return;
                    }
                }
            }
            foreach (var signal in containers)
            {
                // The list is typed as the common container interface, so the group reference is
                // read by reflection. Both sender/receiver and client/server signals have this
                // property.
                var prop = signal.GetType().GetProperty("SignalGroupRef");
                var groupRef = (string)prop.GetValue(signal, null);
                var group = GetSignalGroup(groupRef);

                // A signal without a resolvable group is reported but does not clear Success. It
                // is then skipped.
                if (group == null)
                {
                    new ErrNotAssignedToGroup(signal).Submit();
                    continue;
                }

                //find task from group
                IOsTask task = null;
                // A group keeps a task it already references. Only when that reference is missing
                // or does not resolve to a task is one derived from the current signal.
                if (group.OsTaskRef != null)
                {
                    task = this.os.GetReferenceTarget(group.OsTaskRef) as IOsTask;
                }
                if (task == null)
                {
                    //no task set in group

                    var sr = signal as ISenderReceiver;
                    if (sr != null)
                    {
                        // For a sender/receiver signal, the group takes the task of the signal's
                        // sample function. Because this writes group.OsTaskRef, later signals of
                        // the same group find a task already set.
                        if (string.IsNullOrEmpty(sr.SampleFunctionRef))
                        {
                            new ErrNotAssignedFunction(sr).Submit();
                            continue;
                        }
                        else
                        {
                            group.OsTaskRef = mainFunctions[sr.SampleFunctionRef];
                        }
                    }
                    var cs = signal as IClientServer;
                    if (cs != null)
                    {
                        // A client/server signal with an age of zero needs its own task. That task
                        // is taken from the runnable mapped for the signal's name, provided a task
                        // is needed at all.
                        if (Math.Abs(cs.Age) < Double.Epsilon)
                        {
                            string taskRef;
                            if (TaskHelper.CheckIfTaskNeeded(this.iohw, this.rte, cs, out taskRef))
                            {
                                if (TaskHelper.GetRunnableMappedTaskRef(this.automationObjects.EcuConfig.GetSelectedInternalBehavior(atomicSwc), cs.GetName(), this.rte, out taskRef))
                                {
                                    // If that task already runs other runnables, the mapping is
                                    // reported and Success is cleared. The task is still assigned
                                    // to the group, and processing moves on to the next signal.
                                    var nrRunnables = TaskHelper.CountRunnablesInTask(taskRef, this.rte);
                                    if (nrRunnables > 0)
                                    {
                                        var taskObj = (IOsTask)this.os.GetReferenceTarget(taskRef);
                                        new ErrTaskMapping(taskObj, cs.GetName()).Submit();
                                        this.Success = false;
                                    }
                                    group.OsTaskRef = taskRef;
                                    continue;
                                }
                            }

                            // Reached when no task is needed or no mapped task is found. This ends
                            // the whole check with Success cleared.
                            new ErrNoTaskRef(group, cs).Submit();
                            this.Success = false;
                            return;
                        }
                        else if (string.IsNullOrEmpty(cs.SampleFunctionRef))
                        {
                            new ErrNotAssignedFunction(cs).Submit();
                        }
                        else
                        {
                            group.OsTaskRef = mainFunctions[cs.SampleFunctionRef];
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Keeps one scaling per combination of direction, internal type and physical type, in the
        /// order first seen. Factor and offset are not part of the key. Two signals that differ
        /// only in factor therefore share the first signal's scaling entry.
        /// </summary>
        private List<IoHwScalingAttributes> CollectScalings(IEnumerable<IoHwSignalAttributes> signalAttributes)
        {
            var scalings = new List<IoHwScalingAttributes>();
            foreach (var attr in signalAttributes)
            {
                if (attr.Scaling.IsUsed)
                {
                    if (!scalings.Any(scaling => scaling.Direction == attr.Scaling.Direction
                            && scaling.InType == attr.Scaling.InType
                            && scaling.PhyType == attr.Scaling.PhyType))
                    {
                        scalings.Add(attr.Scaling);
                    }
                }
            }
            return scalings;
        }

        /// <summary>
        /// scans a model for Sender/Receiver and ClientServer signals and groups them
        /// </summary>
        /// <returns>a list of signalgroups</returns>
        private Dictionary<IIoHwAbSignalGroup, IoHwGroupAttributes> AnalyzeGroups()
        {
            // Each group gets a single attributes entry, built when its first signal is met. Later
            // signals of the group only append to its Signals list.
            var groups = new Dictionary<IIoHwAbSignalGroup, IoHwGroupAttributes>();
            var containers = new List<IModuleContainer>();
            containers.AddRange(this.iohw.IoHwAbSignal.SenderReceiver);
            containers.AddRange(this.iohw.IoHwAbSignal.ClientServer);

            foreach (IModuleContainer signal in containers)
            {

                var cs = signal as IClientServer;
                var sr = signal as ISenderReceiver;

                // The group reference, sample function reference and, further down, the port
                // reference are taken from whichever of the two signal kinds this is. They stay
                // null for any other container.
                var groupRef = sr != null ? sr.SignalGroupRef : cs != null ? cs.SignalGroupRef : null;
                var sfRef = sr != null ? sr.SampleFunctionRef : cs != null ? cs.SampleFunctionRef : null;
                var group = GetSignalGroup(groupRef);

                if (group != null)
                {
                    var newlyAdded = false;
                    if (!groups.ContainsKey(group))
                    {
                        var item = new IoHwGroupAttributes()
                        {
                            Signals = new List<IModuleContainer>()
                        };
                        var groupAge = group.Age;
                        IIoHwAbSampleFunction sf = null;
                        // For a new group, an explicit sample function on its first signal wins.
                        // Otherwise a best fit is searched for a sender/receiver signal or for a
                        // client/server signal with positive age. The && binds tighter than ||, so
                        // the age test applies only to client/server.
                        if (sfRef != null)
                        {
                            sf = (IIoHwAbSampleFunction)this.iohw.GetReferenceTarget(sfRef);
                        }
                        else if (sr != null || cs != null && cs.Age > 0)
                        {
                            // The search tries three criteria in order. First, a sample time equal
                            // to the group age. Next, the smallest truncated age/sample-time ratio
                            // above 1. Last, the smallest truncated positive age-minus-sample-time
                            // difference. With age 100 and sample times 10, 20 and 30, the ratios
                            // are 10, 5 and 3, so 30 is picked. With age 15 and sample times 10
                            // and 12, both ratios truncate to 1, and the differences 5 and 3 pick
                            // 12.
                            long bestAgeRatio = -1;
                            long bestAgeDifference = -1;
                            IIoHwAbSampleFunction bestSf = null;
                            IIoHwAbSampleFunction bestSfByRatio = null;
                            IIoHwAbSampleFunction bestSfByDifference = null;
                            foreach (var function in iohw.IoHwAbSampleFunction)
                            {
                                if (Math.Abs(function.SampleTime - group.Age) < Double.Epsilon)
                                {
                                    bestSf = function;
                                    break;
                                }
                                long calculatedCounterVal;

                                calculatedCounterVal = (long)Math.Truncate((group.Age / function.SampleTime));
                                if (calculatedCounterVal > 1)
                                {
                                    if (bestAgeRatio == -1 || calculatedCounterVal < bestAgeRatio)
                                    {
                                        bestSfByRatio = function;
                                        bestAgeRatio = calculatedCounterVal;
                                    }
                                }
                                calculatedCounterVal = (long)Math.Truncate((group.Age - function.SampleTime));
                                if (calculatedCounterVal > 0)
                                {
                                    if (bestAgeDifference == -1 || calculatedCounterVal < bestAgeDifference)
                                    {
                                        bestSfByDifference = function;
                                        bestAgeDifference = calculatedCounterVal;
                                    }
                                }
                            }
                            if (bestSf != null)
                            {
                                sf = bestSf;
                            }
                            else if (bestSfByRatio != null)
                            {
                                sf = bestSfByRatio;
                            }
                            else
                            {
                                sf = bestSfByDifference;
                            }
                        }
                        // Once a sample function is chosen, the group's effective period becomes
                        // its sample time. Without one, the group age is kept, and the comparison
                        // below yields no counter.
                        if (sf != null)
                        {
                            item.MainFunctionName = sf.GetName();
                            groupAge = sf.SampleTime;
                        }

                        // A counter is created only when the group age is at least twice the
                        // chosen period. Age 100 with period 30 gives (int)3.33 = 3, so the
                        // counter starts at 3. Age 15 with period 12 gives 1 and no counter.
                        if (group.Age > groupAge)
                        {
                            var val = (int)(group.Age / groupAge);
                            if (val > 1)
                            {
                                // nrCounter is shared with CreateSignalMappings, so counter names
                                // Io_Counter_1, Io_Counter_2 and so on are unique across groups
                                // and ungrouped signals.
                                this.nrCounter++;
                                item.Counter = string.Format("Io_Counter_{0}", this.nrCounter);
                                item.CounterInitValue = val;
                                // Initial values below 256 fit in uint8. Larger ones use uint16.
                                item.CounterType = item.CounterInitValue < 256 ? "uint8" : "uint16";
                            }
                        }
                        groups.Add(group, item);

                        newlyAdded = true;
                    }
                    groups[group].Signals.Add(signal);
                    // Records each grouped signal's group for CreateSignalMappings. Signals
                    // without a group are not added, so the mapping later leaves their Group
                    // unset.
                    this.signalToGroup.Add(signal, group);

                    var portRef = sr != null ? sr.SignalPort : cs != null ? cs.SignalPort : null;

                    // Only signals whose port resolves to a DAP signal mark the group as using
                    // access points.
                    if (portRef != null)
                    {
                        var ap = this.iohw.GetReferenceTarget(portRef);
                        if (ap is IDapSignal)
                        {
                            // The DAP block sits two container levels above the DAP signal, and
                            // the DAP group sits two levels above the block.
                            var block = (IDapBlock)((IContainerSource)((ContainerBase)ap).Parent).Parent;
                            var dapGroup = (IDapGroup)((IContainerSource)((ContainerBase)block).Parent).Parent;
                            var groupItem = groups[group];
                            groupItem.UsesAccessPoints = true;
                            // Missing entry or exit names become empty strings. Each later DAP
                            // signal of the group overwrites these with its own DAP group's names.
                            groupItem.EntryFunction = dapGroup.DapEntryFunctionName ?? string.Empty;
                            groupItem.ExitFunction = dapGroup.DapExitFunctionName ?? string.Empty;
                            // Empty entry or exit names are only checked for the signal that
                            // created the group entry. A failure clears Success.
                            if (newlyAdded)
                            {
                                if (string.IsNullOrEmpty(groupItem.EntryFunction) || string.IsNullOrEmpty(groupItem.ExitFunction))
                                {
                                    new ErrEmptyFunctionName(dapGroup).Submit();
                                    this.Success = false;
                                }
                            }
                            groups[group] = groupItem;
                        }
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// gets the corresponding IoHwAbSignalGroup for an signal by the groupRef
        /// </summary>
        /// <param name="groupRef"></param>
        /// <returns>null if not successful</returns>
        private IIoHwAbSignalGroup GetSignalGroup(string groupRef)
        {
            // An empty or null reference yields no group. Callers report that case as a signal not
            // assigned to a group.
            if (string.IsNullOrEmpty(groupRef))
            {
                return null;
            }
            // The reference is first resolved as a model reference. If that fails, a leading "./"
            // is stripped and the rest is matched case-sensitively against group names, so
            // "./GroupA" finds a group named GroupA.
            IIoHwAbSignalGroup group = (IIoHwAbSignalGroup)this.iohw.GetReferenceTarget(groupRef);
            if (group != null)
            {
                //found by reference
                return group;
            }
            else if (groupRef.StartsWith("./"))
            {
                groupRef = groupRef.Substring("./".Length);
            }
            // Returns null when no group carries that name.
            group = this.iohw.IoHwAbSignalGroup.ToList().Find(item => item.GetName().Equals(groupRef));
            return group;
        }

        private Dictionary<IModuleContainer, IoHwSignalAttributes> CreateSignalMappings(IAtomicSoftwareComponentValue atomicSwc)
        {
            // Collects signals whose operation or data element reference cannot be resolved. They
            // are reported together as one error after the loop.
            var failed = new Dictionary<IModuleContainer, string>();
            var signalAttributes = new Dictionary<IModuleContainer, IoHwSignalAttributes>();
            var containers = new List<IModuleContainer>();
            containers.AddRange(this.iohw.IoHwAbSignal.SenderReceiver);
            containers.AddRange(this.iohw.IoHwAbSignal.ClientServer);
            // Numbers the linear scalings found in this call. AnalyzeScaling increments it, so the
            // aux values run 1, 2, 3 across all signals.
            int auxvar = 0;
            foreach (IModuleContainer signal in containers)
            {
                // Age, name and signal port are read by reflection because the loop works on the
                // common container interface.
                var ageProp = signal.GetType().GetProperty("Age");
                var age = (double)ageProp.GetValue(signal, null);
                var mi = signal.GetType().GetMethod("GetName");
                var name = (string)mi.Invoke(signal, null);
                var driverPortProp = signal.GetType().GetProperty("SignalPort");
                var driverPort = (string)driverPortProp.GetValue(signal, null);
                object target = null;
                if (driverPort != null)
                {
                    target = this.iohw.GetReferenceTarget(driverPort);
                }
                // A signal whose port is unset or unresolved is reported, clears Success, and gets
                // no mapping entry.
                if (target == null)
                {
                    new ErrSignalPortNotSet(signal).Submit();
                    Success = false;
                    continue;
                }
                // The number is taken before the port type is checked. A signal later skipped as
                // unsupported still uses one, so Io_Signal_ numbers can have gaps.
                nrVariable++;
                var item = new IoHwSignalAttributes()
                {
                    Signal = name
                };
                if (this.signalToGroup.ContainsKey(signal))
                {
                    item.Group = this.signalToGroup[signal];
                }

                // DIO channels are exchanged as boolean. DAP signals use the name of their DAP
                // base type as the counterpart type.
                if (target is IDioChannel)
                {
                    item.SignalPortType = IoHwSignalAttributes.SignalPortTypeEnum.Dio;
                    item.CounterpartType = "boolean";
                }
                else if (target is IDapSignal)
                {
                    var dapTarget = (IDapSignal)target;
                    item.SignalPortType = IoHwSignalAttributes.SignalPortTypeEnum.Scalexio;
                    item.CounterpartType = dapTarget.DapBaseType.ToString();
                    item.AccessorFunction = dapTarget.DapAccessFunctionName ?? string.Empty;
                    // A DAP signal needs an accessor function name. An empty one is reported and
                    // clears Success, but the signal is still mapped.
                    if (string.IsNullOrEmpty(item.AccessorFunction))
                    {
                        new ErrEmptyFunctionName(dapTarget).Submit();
                        Success = false;
                    }
                }
                else
                {
                    // Any other port target is reported as unsupported and clears Success. The
                    // signal gets no mapping entry.
                    new ErrNotSupportedPort(signal).Submit();
                    Success = false;
                    continue;
                }
                var sr = signal as ISenderReceiver;
                var cs = signal as IClientServer;
                if (sr != null || cs != null)
                {
                    item.Variable = string.Format("Io_Signal_{0}", this.nrVariable);
                    var sampleFunctionRef = sr != null ? sr.SampleFunctionRef : cs.SampleFunctionRef;
                    // The reference period is the group age for grouped signals and the signal's
                    // own age otherwise. A sample function reference overrides it with that
                    // function's sample time, or with 0 if the reference does not resolve.
                    var varAge = (item.Group != null ? item.Group.Age : age);
                    if (sampleFunctionRef != null)
                    {
                        var sf = (IIoHwAbSampleFunction)this.iohw.GetReferenceTarget(sampleFunctionRef);
                        varAge = sf != null ? sf.SampleTime : 0;
                    }
                    // For an ungrouped signal, the counter divides its age by the reference
                    // period. Age 50 and period 10 give a counter starting at 5. A period of 0
                    // creates no counter.
                    if (item.Group == null && varAge > 0 && age > varAge)
                    {
                        var val = (int)(age / varAge);
                        if (val > 1)
                        {
                            this.nrCounter++;
                            item.Counter = string.Format("Io_Counter_{0}", this.nrCounter);
                            item.CounterInitValue = val;
                            item.CounterType = item.CounterInitValue < 256 ? "uint8" : "uint16";
                        }
                    }
                    // For a grouped signal, the counter divides the signal's age by the group's
                    // model age, not by any sample function period. Signal age 300 and group age
                    // 100 give a counter starting at 3.
                    if (item.Group != null && item.Group.Age > 0)
                    {
                        var val = (int)(age / item.Group.Age);
                        if (val > 1)
                        {
                            this.nrCounter++;
                            item.Counter = string.Format("Io_Counter_{0}", this.nrCounter);
                            item.CounterInitValue = val;
                            item.CounterType = item.CounterInitValue < 256 ? "uint8" : "uint16";
                        }
                    }
                }
                if (cs != null)
                {
                    item.Direction = cs.Direction;
                    // Only the first operation reference is used. If it does not resolve, the
                    // signal is listed in failed, Success is cleared, and the signal gets no
                    // mapping entry.
                    var opRef = cs.OperationRef[0];
                    var operation = this.iohw.GetReferenceTarget(opRef);
                    if (operation == null)
                    {
                        failed.Add(signal, opRef);
                        Success = false;
                        continue;
                    }

                    var targetOperation = operation as SD.SoftwareSystems.InterfaceElements.OperationValue;
                    // The port is taken as the owner of the operation's owner. GetConnectedPort
                    // then looks for the component port that a BSW connection links to that port.
                    var port = (SD.SoftwareSystems.Port.PortValue)targetOperation.Owner.Owner;
                    var autoPort = GetConnectedPort(atomicSwc, port.QualifiedName);
                    if (autoPort != null)
                    {
                        item.Port = autoPort.Name;
                        item.Operation = targetOperation.Name;
                    }
                    else 
                    {
                        new ErrNoPortForSignal(cs).Submit();
                        Success = false;
                    }
                    string taskRef;
                    // Only the boolean result matters here. The task reference returned through
                    // taskRef is not used in this method.
                    if (TaskHelper.CheckIfTaskNeeded(this.iohw, this.rte, cs, out taskRef))
                    {
                        item.GenerateTaskFunc = true;
                    }

                    // Scaling, variable type and array width come from the first argument. An
                    // operation without arguments leaves VariableType empty, which keeps the
                    // signal out of the mapping.
                    if (targetOperation.Arguments.Count > 0)
                    {
                        item.Scaling = targetOperation.Arguments[0].CheckGetScaling()
                                     ? AnalyzeScaling(targetOperation.Arguments[0].Scaling, cs.Direction, targetOperation.Arguments[0].DataType, ref auxvar)
                                     : AnalyzeScaling(null, cs.Direction, targetOperation.Arguments[0].DataType, ref auxvar);

                        var dataType = targetOperation.Arguments[0].DataType;
                        item.VariableType = GetPlatformType(dataType);
                        if (string.IsNullOrEmpty(item.VariableType))
                        {
                            new ErrPlatformtypeNotFound(dataType.BaseType.ToString(), signal.GetName()).Submit();
                        }
                        // The data type's array width takes precedence over the argument's own. If
                        // neither is set, the width is 0.
                        item.ArrayElements = dataType.ArrayWidth ?? targetOperation.Arguments[0].ArrayWidth ?? 0;
                        var arguments = new List<ParameterAttribute>();
                        foreach (var arg in targetOperation.Arguments)
                        {
                            arguments.Add(new ParameterAttribute()
                            {
                                Type = GetPlatformType(arg.DataType),
                                Name = arg.Name,
                                Description = arg.Description,
                                Reference = cs.Direction == EnumDirection.INPUT
                                            || arg.ArrayWidth.GetValueOrDefault() > 0,
                                Const = this.constPointerForInArgs && arg.ArgumentMode == SD.SoftwareSystems.InterfaceElements.ArgumentModeEnum.PIM_ARG_MODE_IN
                            });
                        }
                        item.Arguments = arguments;
                    }
                }

                if (sr != null)
                {
                    item.Direction = sr.Direction;
                    // Only the first data element reference is used. Unresolved references are
                    // handled as for client/server operations.
                    var deRef = sr.DataElementRef[0];
                    var de = this.iohw.GetReferenceTarget(deRef);
                    if (de == null)
                    {
                        failed.Add(signal, deRef);
                        Success = false;
                        continue;
                    }

                    var targetDataElement = de as SD.SoftwareSystems.InterfaceElements.DataElementValue;
                    var port = (targetDataElement.Owner.Owner as SD.SoftwareSystems.Port.PortValue);
                    var autoPort = GetConnectedPort(atomicSwc, port.QualifiedName);

                    if (autoPort != null)
                    {
                        item.Port = autoPort.Name;
                        item.DataElement = targetDataElement.Name;
                    }
                    else
                    {
                        new ErrNoPortForSignal(sr).Submit();
                        Success = false;
                    }


                    // Data elements are handled like the first argument of an operation. Scaling,
                    // platform type and array width all come from the element and its data type.
                    item.Scaling = targetDataElement.CheckGetScaling()
                                 ? AnalyzeScaling(targetDataElement.Scaling, sr.Direction, targetDataElement.DataType, ref auxvar)
                                 : AnalyzeScaling(null, sr.Direction, targetDataElement.DataType, ref auxvar);

                    var dataType = targetDataElement.DataType;
                    item.VariableType = GetPlatformType(dataType);
                    if (string.IsNullOrEmpty(item.VariableType))
                    {
                        new ErrPlatformtypeNotFound(dataType.BaseType.ToString(), signal.GetName()).Submit();
                    }
                    item.ArrayElements = dataType.ArrayWidth ?? targetDataElement.ArrayWidth ?? 0;
                }
                // Signals without a platform type are dropped here without clearing Success. The
                // platform-type error submitted above is their only trace.
                if (!string.IsNullOrEmpty(item.VariableType))
                {
                    signalAttributes.Add(signal, item);
                }
            }
            //check if there is a failing signal
            if (failed.Count > 0)
            {
                // Every unresolved reference becomes one child entry of a single error about the
                // IoHwAb module.
                var errRef = new ErrReferencesNotResolved(this.iohw);
                foreach (var fail in failed)
                {
                    errRef.AddChild(new InfoUnresolvedReference(fail.Key, fail.Value));
                }
                errRef.Submit();
            }
            //return what worked
            return signalAttributes;
        }

        /// <summary>
        /// returns a platform type for a baseType defined in <see cref="baseTypeToPlatformType"/>
        /// </summary>
        private string GetPlatformType(SD.SoftwareSystems.Datatype.DataTypeValue dataType)
        {
            // Only the base type is looked at. Any base type missing from the table yields an
            // empty string.
            if (baseTypeToPlatformType.ContainsKey(dataType.BaseType))
            {
                return baseTypeToPlatformType[dataType.BaseType];
            }
            return "";
        }


        private IoHwScalingAttributes AnalyzeScaling(SD.SoftwareSystems.Datatype.IScaling scalingValue, EnumDirection direction, SD.SoftwareSystems.Datatype.DataTypeValue dataType, ref int auxvar)
        {
            // The defaults describe an identity scaling (factor 1, offset 0) to float64. They are
            // returned unchanged, with no direction set, when the signal has no scaling.
            var item = new IoHwScalingAttributes()
            {
                Factor = 1,
                Offset = 0,
                PhyType = "float64",
                InType = GetPlatformType(dataType)
            };
            if (scalingValue == null)
            {
                return item;
            }

            // Input signals prefer the physical-to-internal conversion as modelled. Lsb 0.1 and
            // Offset 5 give Factor 0.1 and Offset 5.
            if (direction == EnumDirection.INPUT)
            {
                item.Direction = IoHwScalingAttributes.ScalingEnum.PhyToIn;
                //do it according to sysdesk tables
                if (scalingValue.PhysToInternalConversion != null)
                {
                    var sysdeskConversion = scalingValue.PhysToInternalConversion as SD.SoftwareSystems.Datatype.LinearConversion;
                    if (sysdeskConversion != null)
                    {
                        // AuxVar is numbered only when a linear conversion is found. A non-linear
                        // conversion keeps the identity factor and offset, with the direction set
                        // but no AuxVar.
                        item.AuxVar = ++auxvar;
                        item.Factor = sysdeskConversion.Lsb;
                        item.Offset = sysdeskConversion.Offset;
                    }
                }
                else if (scalingValue.InternalToPhysConversion != null)
                {
                    var sysdeskConversion = scalingValue.InternalToPhysConversion as SD.SoftwareSystems.Datatype.LinearConversion;
                    if (sysdeskConversion != null)
                    {
                        item.AuxVar = ++auxvar;
                        // Only the opposite conversion is modelled, so it is inverted. For
                        // internal = phys * Lsb + Offset in that direction, the reverse is phys =
                        // internal / Lsb - Offset / Lsb; Lsb 0.5 and Offset 2 give Factor 2 and
                        // Offset -4. A zero Lsb yields infinity rather than an exception.
                        item.Factor = 1 / sysdeskConversion.Lsb;
                        item.Offset = -sysdeskConversion.Offset / sysdeskConversion.Lsb;
                    }
                }
            }
            // Output signals prefer the internal-to-physical conversion, so the preferred and
            // inverted roles are the reverse of the input case. A direction that is neither INPUT
            // nor OUTPUT keeps the defaults.
            if (direction == EnumDirection.OUTPUT)
            {
                item.Direction = IoHwScalingAttributes.ScalingEnum.InToPhy;
                //do it according to sysdesk tables
                if (scalingValue.InternalToPhysConversion != null)
                {
                    var sysdeskConversion = scalingValue.InternalToPhysConversion as SD.SoftwareSystems.Datatype.LinearConversion;
                    if (sysdeskConversion != null)
                    {
                        item.AuxVar = ++auxvar;
                        item.Factor = sysdeskConversion.Lsb;
                        item.Offset = sysdeskConversion.Offset;
                    }
                }
                else if (scalingValue.PhysToInternalConversion != null)
                {
                    var sysdeskConversion = scalingValue.PhysToInternalConversion as SD.SoftwareSystems.Datatype.LinearConversion;
                    if (sysdeskConversion != null)
                    {
                        item.AuxVar = ++auxvar;
                        // Same inversion for outputs when only the physical-to-internal conversion
                        // is modelled; Lsb 0.25 and Offset 1 give Factor 4 and Offset -4.
                        item.Factor = 1 / sysdeskConversion.Lsb;
                        item.Offset = -sysdeskConversion.Offset / sysdeskConversion.Lsb;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Finds the component port on this side of a BSW connection whose other end has the given
        /// qualified name. It checks every component port against every connection, and the first
        /// match wins.
        /// </summary>
        private IPortValue GetConnectedPort(IAtomicSoftwareComponentValue atomicSwc, SD.EntityFoundation.Core.Pathname pathname) {
            foreach (IPortValue port in atomicSwc.Ports.Elements) {
                //find connection
                foreach (IBswConnection connection in this.automationObjects.EcuConfig.BswConnections.Elements) {
                    if (port.Equals(connection.FirstPort) || port.Equals(connection.SecondPort)) {
                        //found connected port
                        IPortValue otherPort = connection.FirstPort;
                        if (port.Equals(connection.FirstPort)) {
                            otherPort = connection.SecondPort;
                        }
                        // The comparison uses the other end's qualified name, but the component's
                        // own port is returned. Its name becomes the port used in the generated
                        // code.
                        if (((SD.EntityFoundation.Core.NamedEntity)((IAutomationBaseInternal)otherPort).Entity).QualifiedName.Equals(pathname))
                        {
                            return port;
                        }
                    }
                }
            }
            // Null when no connection leads to the given port. Callers report that as a signal
            // without a port.
            return null;
        }

        /// <summary>
        /// Increments once for each signal with a resolved port, giving the number in that signal's
        /// Io_Signal_ variable name.
        /// </summary>
        private int nrVariable;
        /// <summary>
        /// Shared by AnalyzeGroups and CreateSignalMappings, so group counters and signal counters
        /// draw from one sequence of Io_Counter_ names.
        /// </summary>
        private int nrCounter;
        /// <summary>
        /// Keyed by the signal container object and filled once per grouped signal. A second
        /// AnalyzeGroups call on the same instance would add the same keys again.
        /// </summary>
        private Dictionary<object, IIoHwAbSignalGroup> signalToGroup;
    }
}
