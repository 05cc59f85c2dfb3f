/*
 * Maintains an I/O hardware abstraction configuration. It maps signals to application interface
 * elements and groups them into signal groups. It also maintains sample (main) functions, a
 * representing atomic software component and the OS task references. Three static entry points
 * each build an instance, whose Success property says whether the module configuration and
 * automation objects were found, and stop when it is false. Signal generation prunes and rebuilds
 * sender-receiver and client-server signals from the selected data elements and operations, then
 * reconciles sample functions. Component generation reconciles sample functions, creates ports
 * (filling createdPorts) and then the internal behavior that reads that map, while group
 * generation assigns groups by age and direction before task references are resolved through the
 * RTE and OS modules. Problems are reported by submitting message objects, after which each step
 * either continues or returns.
 */
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EcuConfigurations.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAbPlugin.Messages;
using torneTec.SystemDesk.Libraries.BSWPluginBase.Automation;
using torneTec.SystemDesk.Libraries.BSWPluginBase;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Internal;
using torneTec.SystemDesk.Core;

using System;
// additional using directives must appear after SystemDesk directives for messages to be grouped properly
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb
{
    /// <summary>
    /// Generator class for the BSW configuration in SystemDesk.
    /// </summary>
    public class IoHwAbConfigGenerator
    {
        /// <summary>
        /// The abstraction module that every instance method reads and rewrites in place; of the
        /// three entry points, only the signal-group one passes the OS and RTE modules beside it,
        /// and only the task-reference code on that path dereferences them.
        /// </summary>
        IIoHwAb iohw;
        IOs ios;
        IRte rte;
        /// <summary>
        /// Filled by InitializeAutomationVars from the module configuration; it supplies the module
        /// configuration, ECU configuration, project library, software composition and system that
        /// the generation steps navigate, and it stays unset when no module configuration was
        /// given.
        /// </summary>
        torneTec.SystemDesk.Libraries.BSWPluginBase.Automation.AutomationHelper.AutomationObjects automationObjects;
        /// <summary>
        /// Maps each signal container to the component port CreatePorts assigned to it;
        /// CreateInternalBehavior reads this map to reach the interface of each signal's port, so
        /// ports must be created first in the same instance, and a signal absent from the map gets
        /// no runnable or data access.
        /// </summary>
        Dictionary<IModuleContainer, IPortValue> createdPorts;
        PluginMessageMode messageMode = PluginMessageMode.Batch;


        /// <summary>
        /// Gets a value indicating whether the generation was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// The usage text documents the argument shape for scripted runs; its limits on data types
        /// and argument modes are enforced by CheckPortCompatibility, which in addition demands
        /// that an operation be required and that its argument type be resolved.
        /// </summary>
        [Description(
@"Usage: RunBswPluginWithArgs(""Select Interface Elements"", <object array>)
          <object array>:  list of interface elements to create signals for
                           supported interface elements are:
                             - DataElements having no structured DataType
                             - Operations with a single Argument having no structured DataType
                               either with IN or OUT direction mode")]
        /// <summary>
        /// Entry point for updating/creating I/O HW Abstraction signals.
        /// </summary>
        /// <param name="messageMode">Mode for message handling (<see cref="torneTec.CmnEcuConfigBaseServices.PluginMessageMode"/>).</param>
        /// <param name="iohw">The I/O HW Abstraction to work on.</param>
        /// <param name="moduleConfig">The module configuration of the BSW module.</param>
        /// <param name="args">Data elements from the provided AR port interfaces of the ExecutionManager ((a specialized) SERVICE-SW-COMPONENT-TYPE,
        /// identified by its ROLE).</param>
        /// <returns>A reference to the updated I/O HW Abstraction container.</returns>
        public static IIoHwAb GenerateOrUpdateSignals(PluginMessageMode messageMode, IIoHwAb iohw, IModuleConfiguration moduleConfig, object args = null)
        {
            // Construction resolves the automation objects and has already submitted an error when
            // that fails, so the unchanged module is handed back.
            IoHwAbConfigGenerator generator = new IoHwAbConfigGenerator(iohw, moduleConfig, messageMode);
            if (!generator.Success)
            {
                return iohw;
            }
            List<IAutomationBase> elements = null;
            if (args != null)
            {
                // A scripted argument counts only if it is an enumerable whose every item is an
                // automation object; ToList forces the lazy Cast, so one foreign item throws here,
                // the exception is swallowed and elements stays null, which ignores the whole
                // argument. A string, for instance, enumerates as characters and is dropped this
                // way.
                System.Collections.IEnumerable list = args as System.Collections.IEnumerable;
                if (list != null)
                {
                    try
                    {
                        elements = list.Cast<IAutomationBase>().ToList();
                    }
                    catch (InvalidCastException) { }
                }
            }

            // Generation needs at least one element; an empty or rejected list ends in the skip
            // message below.
            bool doGeneration = ((elements != null) && (elements.Count > 0));
            // In interactive mode the wizard result replaces whatever came through args, and
            // cancelling the wizard or declining the unresolved-reference prompt also ends in the
            // skip message.
            if (messageMode == PluginMessageMode.Interactive)
            {
                doGeneration = generator.SelectElements(out elements);
            }
            if (doGeneration)
            {
                generator.GenerateOrUpdateSignals(elements);
            }
            else
            {
                // When nothing was selected, the signals stay exactly as they were.
                new InfoSkipSignalGeneration().Submit();
            }
            // The same module reference comes back on every path; all edits are made in place on
            // that object.
            return iohw;
        }

        /// <summary>
        /// Entry point for creating the I/O HW Abstraction Atomic SW Component container.
        /// </summary>
        /// <param name="messageMode">Mode for message handling (<see cref="torneTec.CmnEcuConfigBaseServices.PluginMessageMode"/>).</param>
        /// <param name="iohw">The I/O HW Abstraction to generate the Atomic SW Component for.</param>
        /// <param name="moduleConfig">The module configuration of the BSW module.</param>
        /// <returns>A reference to the updated I/O HW Abstraction container.</returns>
        public static IIoHwAb GenerateAbstractionComponent(PluginMessageMode messageMode, IIoHwAb iohw, IModuleConfiguration moduleConfig)
        {
            // As in the signal entry point, a failed construction means errors were already
            // reported, and the module is returned untouched.
            IoHwAbConfigGenerator generator = new IoHwAbConfigGenerator(iohw, moduleConfig, messageMode);
            if (!generator.Success)
            {
                return iohw;
            }

            // Reconciles sample functions, then builds or refreshes the representing component
            // with its ports, internal behavior and implementation.
            generator.GenerateAbstractionComponent();
            
            return iohw;
        }

        /// <summary>
        /// Entry point for generating/updating the signal groups according to the selected signals and main functions.
        /// </summary>
        /// <param name="messageMode">Mode for message handling (<see cref="torneTec.CmnEcuConfigBaseServices.PluginMessageMode"/>).</param>
        /// <param name="iohw">The I/O HW Abstraction to work on.</param>
        /// <param name="moduleConfig">The module configuration of the BSW module.</param>
        /// <param name="ios">The Operating System to work on.</param>
        /// <param name="rte">The RTE to work on.</param>
        /// <returns>A list of all modules that were configured by this method, in particular iohw, os and rte.</returns>
        public static List<IModule> GenerateOrUpdateSignalGroups(PluginMessageMode messageMode, IIoHwAb iohw, IModuleConfiguration moduleConfig, IOs ios, IRte rte)
        {
            // Both modules are needed because the task-reference step reads and creates OS tasks
            // and looks up RTE mappings; each missing one is reported separately, so both absent
            // gives two errors, and only the abstraction module is returned as configured.
            if ((rte == null) || (ios == null))
            {
                if (ios == null) new ErrNoOS().Submit();
                if (rte == null) new ErrNoRTE().Submit();
                return new List<IModule> { iohw };
            }

            // The RTE and OS modules are stored on the instance, where UpdateTaskReferences,
            // RemoveUnusedTasks and DetermineMaxAccessedPriority read them.
            IoHwAbConfigGenerator generator = new IoHwAbConfigGenerator(iohw, moduleConfig, messageMode, rte, ios);
            if (!generator.Success)
            {
                return new List<IModule> { iohw };
            }

            // Groups must exist before task references are updated, because UpdateTaskReferences
            // resolves each signal's SignalGroupRef to set that group's OsTaskRef.
            generator.GenerateOrUpdateSignalGroups();
            generator.UpdateTaskReferences();

            // All three modules are listed even when UpdateTaskReferences set Success to false,
            // since by then RemoveUnusedTasks may already have removed OS tasks.
            return new List<IModule> { iohw, ios, rte };
        }

        /// <summary>
        /// Initialize a new instance of the IoHwAb config generator
        /// </summary>
        /// <param name="iohw"> the specified I/O HW Abstraction container</param>
        /// <param name="moduleConfig">The module configuration of the BSW module</param>
        /// <param name="messageMode">Mode for message handling (<see cref="torneTec.CmnEcuConfigBaseServices.PluginMessageMode"/>)</param>
        /// <param name="rte">The associated RTE container</param>
        /// <param name="ios">The associated OS container</param>
        /// <remarks>The data from the provided AR port interfaces of the ExecutionManager ((a specialized) SERVICE-SW-COMPONENT-TYPE,
        /// identified by its ROLE). is collected</remarks>
        public IoHwAbConfigGenerator(IIoHwAb iohw, IModuleConfiguration moduleConfig, PluginMessageMode messageMode, IRte rte = null, IOs ios = null)
        {
            this.messageMode = messageMode;
            this.iohw = iohw;
            this.ios = ios;
            this.rte = rte;
            // A fresh port map per instance; only GenerateAbstractionComponent fills it, and the
            // signal and group paths leave it empty.
            createdPorts = new Dictionary<IModuleContainer, IPortValue>();

            // Construction never throws on a bad configuration; callers must check Success, and
            // the static entry points stop when it is false.
            Success = InitializeAutomationVars(moduleConfig);
        }

        /// <summary>
        ///  Initialize AutomationHelpers
        /// </summary>
        /// <returns>Success</returns>
        private bool InitializeAutomationVars(IModuleConfiguration moduleConfig)
        {
            // Without a module configuration nothing can be resolved: an error is submitted and
            // automationObjects stays unset, which is why this branch returns before the member
            // checks below.
            if (moduleConfig != null)
            {
                automationObjects = AutomationHelper.InitializeAutomationVars(moduleConfig);
            }
            else
            {
                new ErrNotSelectedModule().Submit();
                return false;
            }

            // The application handle and the ECU software composition must both be present; they
            // are checked in this order and each missing one stops initialization with its own
            // error, so only the first problem is reported.
            if (automationObjects.SystemDesk == null)
            {
                new ErrSystemDeskApp().Submit();
                return false;
            }

            if (automationObjects.EcuSwComposition == null)
            {
                new ErrEcuSWC().Submit();
                return false;
            }

            // Success means the module configuration, the application handle and the composition
            // were all found; the later steps use automationObjects on that basis.
            return true;
        }


        /// <summary>
        /// Collect IInterfaceElementValues from Atomic SWC and open the Port Select Wizard.
        /// </summary>
        private bool SelectElements(out List<IAutomationBase> elements)
        {
            // elements is set only when the wizard closes with OK; every other path leaves it null
            // and returns false.
            elements = null;
            List<KeyValuePair<IModuleContainer, string>> unresolvedReferences = new List<KeyValuePair<IModuleContainer, string>>();
            List<IInterfaceElementValue> potentialElements = new List<IInterfaceElementValue>();

            // Collects candidate elements from existing signals: each stored reference is resolved
            // on the module, data element targets are offered to the wizard, targets of another
            // type are skipped silently, and only references that resolve to nothing are recorded
            // as unresolved, paired with the signal that holds them.
            for (int i = iohw.IoHwAbSignal.SenderReceiver.Count - 1; i >= 0; i--)
            {
                ISenderReceiver sr = iohw.IoHwAbSignal.SenderReceiver[i];
                foreach (string dataElementRef in sr.DataElementRef)
                {
                    object refTarget = iohw.GetReferenceTarget(dataElementRef);
                    if (refTarget != null)
                    {
                        DataElementValue de = refTarget as DataElementValue;
                        if (de != null)
                        {
                            potentialElements.Add(de);
                        }
                    }
                    else
                    {
                        unresolvedReferences.Add(new KeyValuePair<IModuleContainer, string>(sr, dataElementRef));
                    }
                }
            }

            {
                // The same collection for client-server signals, whose references are expected to
                // resolve to operations.
                for (int i = iohw.IoHwAbSignal.ClientServer.Count - 1; i >= 0; i--)
                {
                    IClientServer cs = iohw.IoHwAbSignal.ClientServer[i];
                    foreach (string operationRef in cs.OperationRef)
                    {
                        object refTarget = iohw.GetReferenceTarget(operationRef);
                        if (refTarget != null)
                        {
                            OperationValue op = refTarget as OperationValue;
                            if (op != null)
                            {
                                potentialElements.Add(op);
                            }
                        }
                        else
                        {
                            unresolvedReferences.Add(new KeyValuePair<IModuleContainer, string>(cs, operationRef));
                        }
                    }
                }
            }

            bool proceed = true;
            // All unresolved references go under one error message with a child entry per
            // reference, which is displayed to the user; the wizard opens only if the answer is
            // Yes, so any other answer returns false without a selection.
            if (unresolvedReferences.Count > 0)
            {
                ErrReferencesNotResolved msg = new ErrReferencesNotResolved(iohw);
                foreach (var kvp in unresolvedReferences)
                {
                    msg.AddChild(new InfoUnresolvedReference(kvp.Key, kvp.Value));
                }

                // Submitting and displaying the message yields the user's answer, read from
                // DialogResult just below.
                Core.MessageHelper.DisplayedMessageAdapter msgResult = msg.Submit().Display();
                proceed = msgResult.DialogResult == DialogResultCode.Yes;
            }

            if (proceed)
            {
                // The wizard receives the project library, the ECU configuration and the elements
                // already referenced by signals, and reports the user's choice through
                // SelectedElements.
                Presentation.PortSelectWizard wizard = new Presentation.PortSelectWizard(automationObjects.ProjectLibrary, automationObjects.EcuConfig, potentialElements);
                if (wizard.ShowDialog() == DialogResult.OK)
                {
                    elements = wizard.SelectedElements;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Updates or creates Signals according to selected interface elements.
        /// </summary>
        /// <param name="elements">List of selected interface element values.</param>
        private void GenerateOrUpdateSignals(List<IAutomationBase> elements)
        {
            // Filtering happens in place on the caller's list, so incompatible elements are
            // neither kept in existing signals nor used for new ones; they are dropped without a
            // message.
            CheckPortCompatibility(elements);

            List<IInterfaceElementValue> existingElements = new List<IInterfaceElementValue>();
            // The selected items are automation wrappers, while resolved signal references yield
            // model entities, so each item is unwrapped to its entity for the comparisons below;
            // items whose entity is not an interface element are left out.
            foreach (IAutomationBase item in elements)
            {
                BaseElement entity = ((AutomationEntityBase)item).EntityObject;
                IInterfaceElementValue element = entity as IInterfaceElementValue;
                if (element != null)
                {
                    existingElements.Add(element);
                }
            }

            // Prunes sender-receiver signals. Both loops run backwards so that RemoveAt and Remove
            // do not shift entries still to be visited. A reference stays only when it resolves to
            // a data element in the selection; unresolved ones are removed, while resolved targets
            // of another type are left in place and count as resolved only.
            for (int i = iohw.IoHwAbSignal.SenderReceiver.Count - 1; i >= 0; i--)
            {
                ISenderReceiver sr = iohw.IoHwAbSignal.SenderReceiver[i];
                int count = 0;
                int actualExisting = 0;
                for (int j = sr.DataElementRef.Count - 1; j >= 0; j--)
                {
                    object refTarget = iohw.GetReferenceTarget(sr.DataElementRef[j]);
                    if (refTarget != null)
                    {
                        count++;
                        DataElementValue de = refTarget as DataElementValue;
                        if (de != null)
                        {
                            if (existingElements.Contains(de))
                            {
                                actualExisting++;
                                continue;
                            }
                            else
                            {
                                sr.DataElementRef.RemoveAt(j);
                            }
                        }
                    }
                    else
                    {
                        sr.DataElementRef.RemoveAt(j);
                    }
                }

                // A signal is dropped when none of its references points to a selected element.
                // Example: refs A (selected), B (resolved, not selected) and C (unresolved) are
                // visited C, B, A; C and B are removed, count ends at 2 and actualExisting at 1,
                // so the signal stays with A alone. With only B, actualExisting is 0 and the
                // signal goes.
                if ((count == 0) || (actualExisting == 0))
                {
                    iohw.IoHwAbSignal.SenderReceiver.Remove(sr);
                }
            }

            {
                // The same pruning for client-server signals against the selected operations.
                for (int i = iohw.IoHwAbSignal.ClientServer.Count - 1; i >= 0; i--)
                {
                    IClientServer cs = iohw.IoHwAbSignal.ClientServer[i];
                    int count = 0;
                    int actualExisting = 0;
                    for (int j = cs.OperationRef.Count - 1; j >= 0; j--)
                    {
                        object refTarget = iohw.GetReferenceTarget(cs.OperationRef[j]);
                        if (refTarget != null)
                        {
                            count++;
                            OperationValue op = refTarget as OperationValue;
                            if (op != null)
                            {
                                if (existingElements.Contains(op))
                                {
                                    actualExisting++;
                                    continue;
                                }
                                else
                                {
                                    cs.OperationRef.RemoveAt(j);
                                }
                            }
                        }
                        else
                        {
                            cs.OperationRef.RemoveAt(j);
                        }
                    }

                    if ((count == 0) || (actualExisting == 0))
                    {
                        iohw.IoHwAbSignal.ClientServer.Remove(cs);
                    }
                }
            }

            {
                // Creates or updates one signal per selected element. The owning component is the
                // first atomic component in the ECU configuration whose ports include the
                // element's port; an element whose port has no such owner gets no signal.
                var ownerSwcs = automationObjects.EcuConfig.GetAllSoftwareComponents();
                foreach (object element in elements)
                {
                    IPortValue port = null;
                    IDataElementValue de = element as IDataElementValue;
                    if (de != null)
                    {
                        // The casts follow the ownership from data element to element collection,
                        // to sender-receiver interface, to port; the final as-cast leaves port
                        // null when the interface is not owned by a port, and the element is then
                        // skipped.
                        port = ((ISenderReceiverInterfaceValue)((IDataElementValues)de.Parent).Parent).Parent as IPortValue;
                    }

                    IOperationValue op = element as IOperationValue;
                    if (op != null)
                    {
                        // The same walk for operations, through the operation collection and the
                        // client-server interface.
                        port = ((IClientServerInterfaceValue)((IOperationValues)op.Parent).Parent).Parent as IPortValue;
                    }

                    if (port != null)
                    {
                        IAtomicSoftwareComponentValue owner = null;
                        foreach (var item in ownerSwcs)
                        {
                            IAtomicSoftwareComponentValue check = item as IAtomicSoftwareComponentValue;
                            if ((check != null) && check.Ports.Elements.Contains(port))
                            {
                                owner = check;
                                break;
                            }
                        }

                        if (owner != null)
                        {
                            if (de != null)
                            {
                                // Owner and port names become part of the signal name, so one
                                // element name on different ports or components yields different
                                // signals.
                                CreateOrUpdateSignal(owner.Name, port.Name, de);
                            }

                            if (op != null)
                            {
                                CreateOrUpdateSignal(owner.Name, port.Name, op);
                            }
                        }
                    }
                }
            }

            // Selection changes which signals exist, so sample functions are reconciled right
            // away; no warning is raised here for signals without an age, which includes every
            // newly created signal.
            CheckMainFunctionSettings(false);
        }

        /// <summary>
        /// Checks if the given automation objects are compatible with the generator.
        /// Incompatible objects are removed from the list.
        /// </summary>
        /// <param name="elements">automation objects</param>
        private void CheckPortCompatibility(List<IAutomationBase> elements)
        {
            // Items that are neither data elements nor operations keep the default true and stay
            // in the list.
            List<IAutomationBase> incompatible = new List<IAutomationBase>();
            foreach (var item in elements)
            {
                bool isCompatible = true;
                IDataElementValue de = item as IDataElementValue;
                if (de != null)
                {
                    // A data element passes only if its type is resolved and has no struct
                    // elements, so record types are rejected.
                    isCompatible = ((de.Type != null) && (de.Type.StructElements.Count == 0));
                }

                IOperationValue op = item as IOperationValue;
                if (op != null)
                {
                    // Operations must be required, have exactly one argument that is not InOut,
                    // and that argument's type must be resolved and unstructured.
                    isCompatible = op.IsRequired && (op.Arguments.Count == 1) && 
                        (op.Arguments.Elements[0].ArgumentMode != ArgumentMode.InOut) &&
                        (op.Arguments.Elements[0].DataType != null) && (op.Arguments.Elements[0].DataType.StructElements.Count == 0);
                }

                if (!isCompatible)
                {
                    incompatible.Add(item);
                }
            }

            // Using the collected list as predicate removes every occurrence, so a duplicated
            // incompatible item disappears entirely.
            if (incompatible.Count > 0)
            {
                elements.RemoveAll(incompatible.Contains);
            }
        }

        /// <summary>
        /// Checks if 'operation' was already mapped to a signal and updates or creates the signal.
        /// </summary>
        /// <param name="aswcName">The name of the component of the required port of 'operation'</param>
        /// <param name="portName">The name of 'operation's parent port</param>
        /// <param name="operation">The selected operation</param>
        private void CreateOrUpdateSignal(string aswcName, string portName, IOperationValue operation)
        {
            // Example: component "Ctrl", port "PwrIn" and operation "Get" give the signal name
            // "Ctrl_PwrIn_Get".
            string signalName = String.Format("{0}_{1}_{2}", aswcName, portName, operation.Name);
            IClientServer cs = null;

            // An existing signal is searched only when any client-server signal exists;
            // FindExistingSignal prefers one already holding this operation's reference and falls
            // back to one with the same generated name.
            if (iohw.IoHwAbSignal.ClientServer.Count > 0)
            {
                cs = FindExistingSignal(operation, signalName);
            }

            if (cs == null)
            {
                // A new signal starts with age -1, the value treated as unset elsewhere:
                // CheckMainFunctionSettings points it to a default sample function, whose sample
                // time the grouping step later uses in place of the age.
                cs = iohw.IoHwAbSignal.ClientServer.AddNew(signalName);
                cs.Age = -1.0;
            }

            // The stored reference is the qualified name of the underlying entity; adding it only
            // when absent keeps repeated runs from duplicating it.
            string operationReference = (string)((NamedEntity)((IAutomationBaseInternal)operation).Entity).QualifiedName;
            if (!cs.OperationRef.Contains(operationReference))
            {
                cs.OperationRef.Add(operationReference);
            }

            // The direction is recomputed on every run, overriding earlier values: an In argument
            // makes the signal OUTPUT and any other mode makes it INPUT, InOut having been
            // filtered out before.
            cs.Direction = operation.Arguments.Elements[0].ArgumentMode == ArgumentMode.In ? EnumDirection.OUTPUT : EnumDirection.INPUT;
        }

        /// <summary>
        /// Checks if 'dataElement' was already mapped to a signal and updates or creates the signal.
        /// </summary>
        /// <param name="aswcName">The name of the component of the required or sending port of 'dataElement'</param>
        /// <param name="portName">The name of 'dataElement's parent port</param>
        /// <param name="dataElement">The selected data element</param>
        private void CreateOrUpdateSignal(string aswcName, string portName, IDataElementValue dataElement)
        {
            // Same naming rule as for operations, with the data element name as last part.
            string signalName = String.Format("{0}_{1}_{2}", aswcName, portName, dataElement.Name);
            ISenderReceiver sr = null;

            if (iohw.IoHwAbSignal.SenderReceiver.Count > 0)
            {
                sr = FindExistingSignal(dataElement, signalName);
            }

            if (sr == null)
            {
                // New sender-receiver signals also start with the unset age -1.
                sr = iohw.IoHwAbSignal.SenderReceiver.AddNew(signalName);
                sr.Age = -1.0;
            }

            string dataElementReference = (string)((NamedEntity)((IAutomationBaseInternal)dataElement).Entity).QualifiedName;
            if (!sr.DataElementRef.Contains(dataElementReference))
            {
                sr.DataElementRef.Add(dataElementReference);
            }

            // A data element reported as required makes an INPUT signal, any other an OUTPUT
            // signal, replacing the previous direction.
            sr.Direction = dataElement.IsRequired ? EnumDirection.INPUT : EnumDirection.OUTPUT;
        }

        /// <summary>
        /// Finds the existing sender receiver that contains the specified data element ref
        /// either by checking the ref or the signal name.
        /// </summary>
        /// <param name="dataElement">The data element reference</param>
        /// <param name="signalName">The name of the selected signal</param>
        /// <returns>The sender receiver signal if found, otherwise null</returns>
        private ISenderReceiver FindExistingSignal(IDataElementValue dataElement, string signalName)
        {
            // A signal already holding the element's reference wins, first in collection order;
            // only then is the generated name tried with an exact, case-sensitive comparison, so a
            // signal of that name that references other elements receives this reference as well.
            // Returns null when neither matches.
            string dataElementReference = (string)((NamedEntity)((IAutomationBaseInternal)dataElement).Entity).QualifiedName;
            foreach (ISenderReceiver item in iohw.IoHwAbSignal.SenderReceiver)
            {
                if (item.DataElementRef.Contains(dataElementReference))
                {
                    return item;
                }
            }
            return iohw.IoHwAbSignal.SenderReceiver.ToList().Find(item => item.GetName().Equals(signalName));
        }

        /// <summary>
        /// Finds the existing client server signal that contains the specified operation ref
        /// either by checking the ref or the signal name.
        /// </summary>
        /// <param name="operation">The operation reference</param>
        /// <param name="signalName">The name of the selected signal</param>
        /// <returns>The client server signal if found, otherwise null</returns>
        private IClientServer FindExistingSignal(IOperationValue operation, string signalName)
        {
            // The same two-step lookup for client-server signals and operation references.
            string operationReference = (string)((NamedEntity)((IAutomationBaseInternal)operation).Entity).QualifiedName;
            foreach (IClientServer item in iohw.IoHwAbSignal.ClientServer)
            {
                if (item.OperationRef.Contains(operationReference))
                {
                    return item;
                }
            }
            return iohw.IoHwAbSignal.ClientServer.ToList().Find(item => item.GetName().Equals(signalName));
        }

        /// <summary>
        /// Generates or updates the signal groups according to the selected signals and main functions.
        /// </summary>
        private void GenerateOrUpdateSignalGroups()
        {
            // Works on a snapshot holding sender-receiver signals first, then client-server ones;
            // the order matters because groupIndex numbers the zero-age client-server groups as
            // they are visited.
            List<object> allSignals = new List<object>(iohw.IoHwAbSignal.SenderReceiver);
            allSignals.AddRange(iohw.IoHwAbSignal.ClientServer);

            int groupIndex = 0;
            foreach (object item in allSignals)
            {
                // Per-signal defaults: INPUT, age -1 (unset), no name and no group; each branch
                // below overwrites what it knows.
                EnumDirection direction = EnumDirection.INPUT;
                double age = -1.0;
                string groupName = String.Empty;
                IIoHwAbSignalGroup group = null;

                ISenderReceiver sr = item as ISenderReceiver;
                if (sr != null)
                {
                    // A signal with no references, or none that resolve to a data element, is
                    // skipped and keeps whatever SignalGroupRef it had, which can keep that group
                    // from being removed below.
                    if (sr.DataElementRef.Count == 0)
                    {
                        continue;
                    }

                    List<DataElementValue> existingElements = new List<DataElementValue>();
                    foreach (string reference in sr.DataElementRef)
                    {
                        if (!String.IsNullOrEmpty(reference))
                        {
                            DataElementValue de = iohw.GetReferenceTarget(reference) as DataElementValue;
                            if (de != null)
                            {
                                existingElements.Add(de);
                            }
                        }
                    }

                    if (existingElements.Count == 0)
                    {
                        continue;
                    }

                    // The effective age is the signal's own age, except that a negative one is
                    // replaced by the sample time of its sample function when that resolves; zero
                    // stays zero. A missing sample function reference is reported, and grouping
                    // continues with the signal's age.
                    direction = sr.Direction;
                    age = sr.Age;
                    if (String.IsNullOrEmpty(sr.SampleFunctionRef))
                    {
                        new ErrNotAssignedFunction(sr).Submit();
                    }
                    else
                    {
                        if (age < 0.0)
                        {
                            // Only an unset age is replaced; a non-negative signal age takes
                            // precedence over its function's sample time.
                            IIoHwAbSampleFunction func = iohw.GetReferenceTarget(sr.SampleFunctionRef) as IIoHwAbSampleFunction;
                            if (func != null)
                            {
                                age = func.SampleTime;
                            }
                        }
                    }

                    // Example: an INPUT signal with effective age 5 gets "Group_5_In"; with 0.5 it
                    // gets "Group_0_5_In" when the culture writes a period, since periods are
                    // replaced. The name is used only if a new group has to be created.
                    groupName = String.Format("Group_{0}_{1}", age, DirectionShortString(sr.Direction)).Replace(".", "_");
                    // An existing group reference is kept only if it resolves and the group passes
                    // a silent validation with the current signal settings; otherwise it is
                    // cleared, and a fitting group is searched or created below.
                    if (!String.IsNullOrEmpty(sr.SignalGroupRef))
                    {
                        bool groupExists = SignalGroupExists(sr.SignalGroupRef, out group);
                        bool groupValid = false;
                        if (groupExists)
                        {
                            groupValid = ValidateGroup(group, true);
                        }

                        if (!groupExists || !groupValid)
                        {
                            sr.SignalGroupRef = String.Empty;
                            group = null;
                        }
                    }
                }

                IClientServer cs = item as IClientServer;
                if (cs != null)
                {
                    direction = cs.Direction;
                    if (cs.OperationRef.Count == 0)
                    {
                        continue;
                    }

                    List<OperationValue> existingElements = new List<OperationValue>();
                    foreach (string reference in cs.OperationRef)
                    {
                        if (!String.IsNullOrEmpty(reference))
                        {
                            OperationValue op = iohw.GetReferenceTarget(reference) as OperationValue;
                            if (op != null)
                            {
                                existingElements.Add(op);
                            }
                        }
                    }

                    if (existingElements.Count == 0)
                    {
                        continue;
                    }

                    age = cs.Age;
                    // A zero age (within Double.Epsilon) gives each such client-server signal its
                    // own numbered group: the first one visited is named "Group_CS0_1", the next
                    // "Group_CS0_2". A group it already references is dropped if that group's age
                    // is not zero.
                    if (Math.Abs(age) < Double.Epsilon)
                    {
                        // 0 because call to our function is not periodic and is handled inside RunnableEmbeddedInTasks
                        groupIndex++;
                        groupName = String.Format("Group_CS0_{0}", groupIndex);
                        // SignalGroupExists returns false for an empty reference, so a signal
                        // without a group simply keeps group null here.
                        if (SignalGroupExists(cs.SignalGroupRef, out group) && (Math.Abs(group.Age) > Double.Epsilon))
                        {
                            group = null;
                            cs.SignalGroupRef = String.Empty;
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(cs.SampleFunctionRef))
                        {
                            new ErrNotAssignedFunction(cs).Submit();
                        }
                        else
                        {
                            if (age < 0.0)
                            {
                                IIoHwAbSampleFunction func = iohw.GetReferenceTarget(cs.SampleFunctionRef) as IIoHwAbSampleFunction;
                                if (func != null)
                                {
                                    age = func.SampleTime;
                                }
                            }
                        }

                        // Non-zero ages follow the same effective-age and naming rule as
                        // sender-receiver signals.
                        groupName = String.Format("Group_{0}_{1}", age, DirectionShortString(cs.Direction)).Replace(".", "_");
                    }

                    // A reference kept by the zero-age branch is validated here like any other.
                    if (!String.IsNullOrEmpty(cs.SignalGroupRef))
                    {
                        bool groupExists = SignalGroupExists(cs.SignalGroupRef, out group);
                        bool groupValid = false;
                        if (groupExists)
                        {
                            groupValid = ValidateGroup(group, true);
                        }

                        if (!groupExists || !groupValid)
                        {
                            cs.SignalGroupRef = String.Empty;
                            group = null;
                        }
                    }
                }

                // Reached when no kept group remains. A negative effective age, or a
                // sender-receiver signal with zero age, goes to the per-direction group
                // "Default_Group_In" or "Default_Group_Out", and age is reset to -1 so a newly
                // created default group gets age -1. A zero-age client-server signal keeps its
                // numbered name instead.
                if (group == null) // no group with fitting settings found in the existing groups
                {
                    // either use default or newly created group
                    if ((age < 0.0) || ((Math.Abs(age) < Double.Epsilon) && (sr != null)))
                    {
                        if (age < 0.0)
                        {
                            // An unset age is reported together with the module's default sample
                            // time.
                            new WarnAgeNotSet((IModuleContainer)item, iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime).Submit();
                        }
                        else if ((Math.Abs(age) < Double.Epsilon) && (sr != null))
                        {
                            // For a zero-age sender-receiver signal the warning names its sample
                            // function; if that does not resolve, the default main function of its
                            // direction is fetched or created, which can add a sample function to
                            // the model at this point.
                            IIoHwAbSampleFunction func = iohw.GetReferenceTarget(sr.SampleFunctionRef) as IIoHwAbSampleFunction;
                            if (func == null)
                            {
                                string ignore;
                                func = CreateOrGetDefaultMainFunction(sr.Direction, out ignore);
                            }

                            new WarnAgeIsZero(sr, func.SampleTime, func).Submit();
                        }

                        // use the default group
                        groupName = String.Format("Default_Group_{0}", DirectionShortString(direction));
                        // The default group is reused by name when present; when absent it is
                        // created further down.
                        group = iohw.IoHwAbSignalGroup.GetContainerByName(groupName);
                        age = -1.0;
                    }
                }

                // Only a positive age can reuse another group: FindGroup returns the first group
                // with that age whose current members all share this direction, so signals of
                // equal age and direction collect in one group.
                if ((group == null) && ((age > 0.0) && (iohw.IoHwAbSignalGroup.Count > 0)))
                {
                    group = FindGroup(age, direction);
                }

                // Nothing reusable was found, so a group is added under the computed name with the
                // effective age, -1 for default groups, or zero for the numbered client-server
                // groups.
                if (group == null)
                {
                    group = iohw.IoHwAbSignalGroup.AddNew(groupName);
                    group.Age = age;
                }

                // The Direction custom attribute records the direction of the signal that last
                // passed through this group.
                ContainerBase groupB = (ContainerBase)group;
                CustomStringAttribute csdirection = new CustomStringAttribute("Direction", direction.ToString());
                // The Direction attribute of an earlier run is replaced.
                groupB.CustomStringAttributes.RemoveAll(csa => csa.Name.Equals("Direction"));
                groupB.CustomStringAttributes.Add(csdirection);

                // Add reference to group element
                if (sr != null)
                {
                    // The signal points to its group through the qualified name, the form that
                    // ValidateGroup and FindGroup compare by equality.
                    sr.SignalGroupRef = groupB.GetQualifiedName(false);
                }

                if (cs != null)
                {
                    // Client-server signals get the same form of reference.
                    cs.SignalGroupRef = groupB.GetQualifiedName(false);
                }
            }

            // remove unused groups
            for (int i = iohw.IoHwAbSignalGroup.Count - 1; i >= 0; i--)
            {
                // Removes groups no signal points to, backwards so removals do not disturb
                // indices. A group counts as used when some signal's reference ends with the
                // group's short name, a suffix test rather than full equality.
                IIoHwAbSignalGroup group = iohw.IoHwAbSignalGroup[i];
                bool isUsed = false;
                foreach (ISenderReceiver signal in iohw.IoHwAbSignal.SenderReceiver)
                {
                    if ((signal.SignalGroupRef != null) && (signal.SignalGroupRef.EndsWith(group.GetName())))
                    {
                        isUsed = true;
                        break;
                    }
                }

                if (!isUsed)
                {
                    foreach (IClientServer signal in iohw.IoHwAbSignal.ClientServer)
                    {
                        if ((signal.SignalGroupRef != null) && (signal.SignalGroupRef.EndsWith(group.GetName())))
                        {
                            isUsed = true;
                            break;
                        }
                    }
                }

                if (!isUsed)
                {
                    iohw.IoHwAbSignalGroup.Remove(group);
                }
            }

            // Final pass that reports every remaining group problem without changing the model.
            ValidateGroups();
        }

        /// <summary>
        /// Finds an existing signal group with the direction and age.
        /// </summary>
        /// <param name="age">the age</param>
        /// <param name="direction">the direction</param>
        /// <returns>the group if exists, null otherwise</returns>
        private IIoHwAbSignalGroup FindGroup(double age, EnumDirection direction)
        {
            // Returns the first group whose age equals the requested one within Double.Epsilon and
            // all of whose current members have the requested direction; a group without members
            // qualifies. Example: with G1 (age 5, one OUTPUT member) and G2 (age 5, empty), a
            // search for 5 and INPUT skips G1 and returns G2. Returns null otherwise.
            foreach (IIoHwAbSignalGroup group in iohw.IoHwAbSignalGroup)
            {
                string groupRef = ((ContainerBase)group).GetQualifiedName(false);
                if (Math.Abs(group.Age - age) < Double.Epsilon)
                {
                    bool directionsMatch = true;
                    List<IModuleContainer> allSignals = new List<IModuleContainer>();
                    allSignals.AddRange(iohw.IoHwAbSignal.SenderReceiver);
                    allSignals.AddRange(iohw.IoHwAbSignal.ClientServer);
                    foreach (IModuleContainer signalBase in allSignals)
                    {
                        ISenderReceiver signal = signalBase as ISenderReceiver;
                        if ((signal != null) && (groupRef.Equals(signal.SignalGroupRef)))
                        {
                            directionsMatch &= (direction == signal.Direction);
                        }

                        IClientServer signalCS = signalBase as IClientServer;
                        if ((signalCS != null) && (groupRef.Equals(signalCS.SignalGroupRef)))
                        {
                            directionsMatch &= (direction == signalCS.Direction);
                        }

                        if (!directionsMatch)
                        {
                            break; // don't search further, group is not ours
                        }
                    }

                    if (directionsMatch)
                    {
                        return group;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Validates all signal groups according to direction and age.
        /// </summary>
        private void ValidateGroups()
        {
            // Each group is checked non-silently so that every problem gets its own message; the
            // return value is not used.
            foreach (IIoHwAbSignalGroup group in iohw.IoHwAbSignalGroup)
            {
                // do not change the model, only validate
                ValidateGroup(group, false);
            }
        }

        /// <summary>
        /// Checks a signal group's settings and the settings of its signals and notifies the user with an error message.
        /// </summary>
        /// <param name="group">the group to validate</param>
        /// <param name="silent">
        ///   false if an error message should be created for a non-valid group;
        ///   true if no message is to be created and false should be returned as soon as an error is detected</param>
        /// <returns>false if the group is not valid; true otherwise</returns>
        private bool ValidateGroup(IIoHwAbSignalGroup group, bool silent)
        {
            // In silent mode the first problem returns false at once; otherwise all problems are
            // reported and false is returned if any was found. Members are the signals whose
            // SignalGroupRef equals the group's qualified name exactly.
            bool valid = true;
            HashSet<string> usedFunctions = new HashSet<string>();
            string groupRef = ((ContainerBase)group).GetQualifiedName(false);
            int numCSSignals = 0;
            foreach (IClientServer item in iohw.IoHwAbSignal.ClientServer)
            {
                if (item.SignalGroupRef == groupRef)
                {
                    numCSSignals++;
                    // itemAge stays -1 when no sample function resolves, which makes the
                    // sample-time test below false for any group age of -1 or more.
                    double itemAge = -1.0;
                    if (!String.IsNullOrEmpty(item.SampleFunctionRef))
                    {
                        IIoHwAbSampleFunction func = iohw.GetReferenceTarget(item.SampleFunctionRef) as IIoHwAbSampleFunction;
                        if (func != null)
                        {
                            usedFunctions.Add(item.SampleFunctionRef);
                            itemAge = func.SampleTime;
                        }
                    }

                    // A client-server member is misplaced when its own non-negative age is below
                    // the group age, when its function's sample time exceeds the group age, or
                    // when it has a non-zero age in a zero-age group. Example: group age 10 with a
                    // member of age 5 fails the first test; a member of age -1 on a function
                    // sampling at 20 fails the second.
                    bool wrongGroup = (((item.Age >= 0.0) && (item.Age < group.Age))
                    || (itemAge > group.Age)
                    || ((Math.Abs(item.Age - 0.0) > Double.Epsilon) && (Math.Abs(group.Age - 0) < Double.Epsilon)));

                    if (wrongGroup)
                    {
                        if (silent)
                        {
                            return false;
                        }

                        valid = false;
                        // In non-silent mode each misplaced member gets its own message naming
                        // signal and group.
                        new ErrWrongGroupForSignal(item, group).Submit();
                    }
                }
            }

            int numSRSignals = 0;
            foreach (ISenderReceiver item in iohw.IoHwAbSignal.SenderReceiver)
            {
                if (item.SignalGroupRef == groupRef)
                {
                    numSRSignals++;
                    double itemAge = -1.0;
                    if (!String.IsNullOrEmpty(item.SampleFunctionRef))
                    {
                        IIoHwAbSampleFunction func = iohw.GetReferenceTarget(item.SampleFunctionRef) as IIoHwAbSampleFunction;
                        if (func != null)
                        {
                            usedFunctions.Add(item.SampleFunctionRef);
                            itemAge = func.SampleTime;
                        }
                    }

                    // Sender-receiver members differ: only a positive own age is compared, and the
                    // sample-time test is skipped for groups of age -1, the age default groups are
                    // created with. Since && binds tighter than ||, the condition reads as two
                    // independent tests.
                    bool wrongGroup = ((item.Age > 0.0) && (item.Age < group.Age) || ((itemAge > group.Age) && (Math.Abs(group.Age - (-1.0)) > Double.Epsilon)));
                    if (wrongGroup)
                    {
                        if (silent)
                        {
                            return false;
                        }

                        valid = false;
                        new ErrWrongGroupForSignal(item, group).Submit();
                    }
                }
            }

            // More than one distinct resolvable sample function reference among the members is an
            // error, since one group can follow only one function.
            if (usedFunctions.Count > 1)
            {
                if (silent)
                {
                    return false;
                }

                valid = false;
                new ErrGroupInMultipleFunctions(group).Submit();
            }

            // A zero-age group may hold at most one client-server member and no sender-receiver
            // members.
            if (Math.Abs(group.Age - 0.0) < Double.Epsilon)
            {
                if ((numCSSignals > 1) || (numSRSignals > 0))
                {
                    if (silent)
                    {
                        return false;
                    }

                    valid = false;
                    new ErrGroupForSingleCSSignal(group).Submit();
                }
            }

            return valid;
        }

        /// <summary>
        /// checks whether a signal group with the specified group name exists, searching by reference as well as by name comparison
        /// </summary>
        /// <param name="groupName">the specified signal group name</param>
        /// <param name="group">the signal group out parameter</param>
        /// <returns>true if the signal group exists, false otherwise</returns>
        private bool SignalGroupExists(string groupName, out IIoHwAbSignalGroup group)
        {
            // Null or empty names give false with group null, so callers can pass a signal's
            // reference without checking it first.
            if (String.IsNullOrEmpty(groupName))
            {
                group = null;
                return false;
            }

            // The name is first resolved as a reference on the module; failing that, a leading
            // "./" is stripped and groups are matched by exact short name, e.g. "./Group_5_In"
            // finds the group named "Group_5_In".
            group = iohw.GetReferenceTarget(groupName) as IIoHwAbSignalGroup;
            if (group != null)
            {
                return true;
            }
            else
            {
                if (groupName.StartsWith("./"))
                {
                    groupName = groupName.Substring("./".Length);
                }

                group = iohw.IoHwAbSignalGroup.ToList().Find(item => item.GetName().Equals(groupName));
                return (group != null);
            }
        }

        /// <summary>
        /// Finds existing or creates default sample functions (one for INPUT and one for OUTPUT)
        /// and checks whether all runnables are either
        /// 1) assigned a valid sample function reference or
        /// 2) the age is reset such that a new sample function can be created/assigned
        /// </summary>
        /// <param name="warnIfAgeNotSet">
        /// flag indicating whether a warning shall be logged if age is only specified and not set (can only happen for core calls to this function)
        /// via message handling
        /// </param>
        private void CheckMainFunctionSettings(bool warnIfAgeNotSet)
        {
            // Both default functions are fetched or created on every call, and their references
            // tell default-assigned signals apart from signals with a dedicated function. A
            // default created here is removed again by the cleanup at the end if no signal ends up
            // referencing it.
            string defFuncRefIn;
            IIoHwAbSampleFunction defFuncIn = CreateOrGetDefaultMainFunction(EnumDirection.INPUT, out defFuncRefIn);

            string defFuncRefOut;
            IIoHwAbSampleFunction defFuncOut = CreateOrGetDefaultMainFunction(EnumDirection.OUTPUT, out defFuncRefOut);

            // Example: module "IoHwAb", age 5 and OUTPUT give "IoHwAb_MainFunction_5s_Out" after
            // the period replacement below; the description pattern takes the age as its only
            // argument.
            string namePattern = automationObjects.ModuleConfig.Name + "_MainFunction_{0}s_{1}";
            string descPattern = Properties.Resource.DescriptionMainfunction;

            // Signals whose age cannot select a function are collected and pointed to a default
            // function after both loops.
            List<IModuleContainer> noAgeSignals = new List<IModuleContainer>();

            // Client-server signals: a positive age needs a function of matching sample time, zero
            // clears the function, and a negative age is deferred to the defaults.
            foreach (IClientServer signal in iohw.IoHwAbSignal.ClientServer)
            {
                if (signal.Age > 0.0)
                {
                    IIoHwAbSampleFunction func = null;
                    if (!String.IsNullOrEmpty(signal.SampleFunctionRef))
                    {
                        func = iohw.GetReferenceTarget(signal.SampleFunctionRef) as IIoHwAbSampleFunction;
                    }

                    // check the consistency of SampleFunction and Signal:
                    if (func != null)
                    {
                        // A dedicated function with a sample time above the signal's age is
                        // reported but kept; only signals on a default function or with an
                        // unresolved reference go on to get a matching function.
                        if (func.SampleTime > signal.Age)
                        {
                            new ErrSampleTimeGreaterThanAge(func, signal).Submit();
                        }

                        // Because of this test, a positive-age client-server signal on a default
                        // function is moved to a dedicated function of its age and direction,
                        // found or newly created.
                        if (!signal.SampleFunctionRef.Equals(defFuncRefIn) && !signal.SampleFunctionRef.Equals(defFuncRefOut))
                        {
                            continue; // sample function exists and no default function is used
                        }
                    }

                    // get default or create a new function
                    func = FindMainFunction(defFuncRefIn, defFuncRefOut, signal.Direction, signal.Age);

                    // No non-default function with this sample time and direction exists, so one
                    // is added, named and timed after the age.
                    if (func == null)
                    {
                        func = iohw.IoHwAbSampleFunction.AddNew(String.Format(namePattern, signal.Age, DirectionShortString(signal.Direction)).Replace(".", "_"));
                        func.SampleTime = signal.Age;
                        func.Description = String.Format(descPattern, signal.Age);
                    }

                    // Stores the qualified name, the form compared with the default references and
                    // in the cleanup below.
                    signal.SampleFunctionRef = ((ContainerBase)func).GetQualifiedName(false);
                }
                else if (Math.Abs(signal.Age) < Double.Epsilon) // Age
                {
                    // in this case the signal will be mapped to a RunnableEmbeddedInTask
                    // -> reset sample function ref
                    signal.SampleFunctionRef = String.Empty;
                }
                else
                {
                    // -> reset due to a. age not set, not valid; b) assigned to a main function, but no age; won't be accepted
                    noAgeSignals.Add(signal);
                }
            }

            // Sender-receiver signals accept zero as well as positive ages here; only a negative
            // age is deferred to the defaults.
            foreach (ISenderReceiver signal in iohw.IoHwAbSignal.SenderReceiver)
            {
                if (signal.Age >= 0.0)
                {
                    IIoHwAbSampleFunction func = null;
                    if (!String.IsNullOrEmpty(signal.SampleFunctionRef))
                    {
                        func = iohw.GetReferenceTarget(signal.SampleFunctionRef) as IIoHwAbSampleFunction;
                    }

                    // check the consistency of SampleFunction and Signal:
                    if (func != null)
                    {
                        if (func.SampleTime > signal.Age)
                        {
                            if (signal.Age > 0.0)
                            {
                                // this is definitely an error (tractable cycle)
                                new ErrSampleTimeGreaterThanAge(func, signal).Submit();
                            }
                            else if (Math.Abs(signal.Age) < Double.Epsilon)
                            {
                                // this will result in a 'SPORADIC' OS task which is just okay
                                new WarnAgeIsZero(signal, func.SampleTime, func).Submit();
                            }
                        }

                        // A signal on a default function is re-evaluated just like one without a
                        // function.
                        if (!signal.SampleFunctionRef.Equals(defFuncRefIn) && !signal.SampleFunctionRef.Equals(defFuncRefOut))
                        {
                            continue; // sample function exists and no default function is used
                        }
                    }

                    // get default or create a new function
                    func = FindMainFunction(defFuncRefIn, defFuncRefOut, signal.Direction, signal.Age);

                    // With no match, a zero-age signal is put on the default function of its
                    // direction, while a positive age gets a new function named and timed after
                    // that age.
                    if (func == null)
                    {
                        if (Math.Abs(signal.Age) < Double.Epsilon)
                        {
                            func = (signal.Direction == EnumDirection.INPUT) ? defFuncIn : defFuncOut;
                        }
                        else
                        {
                            func = iohw.IoHwAbSampleFunction.AddNew(String.Format(namePattern, signal.Age, DirectionShortString(signal.Direction)).Replace(".", "_"));
                            func.SampleTime = signal.Age;
                            func.Description = String.Format(descPattern, signal.Age);
                        }
                    }

                    signal.SampleFunctionRef = ((ContainerBase)func).GetQualifiedName(false);
                }
                else
                {
                    noAgeSignals.Add(signal);
                }
            }

            // Deferred signals go to the default function of their direction; the warning appears
            // only when the caller asks for it, which the component path does and the signal path
            // does not.
            if (noAgeSignals.Count > 0)
            {
                foreach (var item in noAgeSignals)
                {
                    IClientServer cs = item as IClientServer;
                    ISenderReceiver sr = item as ISenderReceiver;

                    if (cs != null)
                    {
                        cs.SampleFunctionRef = (cs.Direction == EnumDirection.INPUT) ? defFuncRefIn : defFuncRefOut;
                    }

                    if (sr != null)
                    {
                        sr.SampleFunctionRef = (sr.Direction == EnumDirection.INPUT) ? defFuncRefIn : defFuncRefOut;
                    }

                    if (warnIfAgeNotSet)
                    {
                        new WarnAgeNotSet(item, iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime).Submit();
                    }
                }
            }

            {
                // Removes, backwards, every sample function that no signal references by exact
                // qualified name, including a default fetched above but left unused.
                for (int i = iohw.IoHwAbSampleFunction.Count - 1; i >= 0; i--)
                {
                    string sampleFunctionName = ((ContainerBase)iohw.IoHwAbSampleFunction[i]).GetQualifiedName(false);
                    bool foundInSignalReference = false;
                    foreach (ISenderReceiver signal in iohw.IoHwAbSignal.SenderReceiver)
                    {
                        // every sample function should have an existing reference in the signal reference
                        if (sampleFunctionName.Equals(signal.SampleFunctionRef))
                        {
                            foundInSignalReference = true;
                            break;
                        }
                    }
                    if (!foundInSignalReference)
                    {
                        foreach (IClientServer signal in iohw.IoHwAbSignal.ClientServer)
                        {
                            // every sample function should have an existing reference in the signal reference
                            if (sampleFunctionName.Equals(signal.SampleFunctionRef))
                            {
                                foundInSignalReference = true;
                                break;
                            }
                        }
                    }
                    if (!foundInSignalReference)
                    {
                        // if no reference is found remove the unused sample function
                        iohw.IoHwAbSampleFunction.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Find SampleFunction for a specific direction, age and for signals. Exclusion of default.
        /// </summary>
        /// <param name="defFuncRefIn">Reference of the default input SampleFunction</param>
        /// <param name="defFuncRefOut">Reference of the default output SampleFunction</param>
        /// <param name="direction">the direction of the signals</param>
        /// <param name="age">the age of the signals</param>
        /// <returns>the matching SampleFunction if found, null otherwise</returns>
        private IIoHwAbSampleFunction FindMainFunction(string defFuncRefIn, string defFuncRefOut, EnumDirection direction, double age)
        {
            // Like FindGroup but for sample functions: the first function with the requested
            // sample time, other than the two defaults, whose referencing signals all have the
            // requested direction; an unreferenced function qualifies. Returns null otherwise.
            foreach (IIoHwAbSampleFunction func in iohw.IoHwAbSampleFunction)
            {
                string funcReference = ((ContainerBase)func).GetQualifiedName(false);
                if ((Math.Abs(func.SampleTime - age) < Double.Epsilon) && !funcReference.Equals(defFuncRefIn) && !funcReference.Equals(defFuncRefOut))
                {
                    // match the direction of the signal with the direction of the SampleFunc
                    bool directionsMatch = true;
                    List<IModuleContainer> allSignals = new List<IModuleContainer>();
                    allSignals.AddRange(iohw.IoHwAbSignal.SenderReceiver);
                    allSignals.AddRange(iohw.IoHwAbSignal.ClientServer);
                    foreach (IModuleContainer signalBase in allSignals)
                    {
                        // do the same for sender receiver signal
                        ISenderReceiver signal = signalBase as ISenderReceiver;
                        if ((signal != null) && (funcReference.Equals(signal.SampleFunctionRef)))
                        {
                            directionsMatch &= (direction == signal.Direction);
                        }
                        IClientServer signalCS = signalBase as IClientServer;
                        if ((signalCS != null) && (funcReference.Equals(signalCS.SampleFunctionRef)))
                        {
                            directionsMatch &= (direction == signalCS.Direction);
                        }
                        if (!directionsMatch)
                        {
                            break; // don't search further, function is not ours
                        }
                    }
                    if (directionsMatch)
                    {
                        return func;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates or searches for the underlying default SampleFunction of the given direction
        /// for any signal that has no valid SampleFunc.
        /// </summary>
        /// <param name="direction">Direction of the default SampleFunction. It can exist or not.</param>
        /// <param name="defFuncRef">Reference of the default SampleFunction.</param>
        private IIoHwAbSampleFunction CreateOrGetDefaultMainFunction(EnumDirection direction, out string defFuncRef)
        {
            // A non-positive module default sample time is replaced by 0.010 and written back to
            // the module, so later steps and messages see that value.
            if (iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime <= 0.0)
            {
                iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime = 0.010;
            }

            IIoHwAbSampleFunction defFunc = null;
            defFuncRef = String.Empty;
            // A function qualifies as default when its sample time equals the module default and
            // every signal referencing it has a negative age and the requested direction. Each
            // matching function overwrites the previous candidate, so the outcome depends on the
            // last function with that sample time in the collection.
            foreach (IIoHwAbSampleFunction func in iohw.IoHwAbSampleFunction)
            {
                if (Math.Abs(func.SampleTime - iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime) < Double.Epsilon)
                {
                    defFunc = func;
                    defFuncRef = ((ContainerBase)defFunc).GetQualifiedName(false);
                    foreach (IClientServer signal in iohw.IoHwAbSignal.ClientServer)
                    {
                        if (signal.SampleFunctionRef == defFuncRef)
                        {
                            if ((signal.Age >= 0.0) || (signal.Direction != direction))
                            {
                                defFunc = null; // not valid anymore
                                break;
                            }
                        }
                    }

                    if (defFunc != null)
                    {
                        foreach (ISenderReceiver signal in iohw.IoHwAbSignal.SenderReceiver)
                        {
                            if (signal.SampleFunctionRef == defFuncRef)
                            {
                                if ((signal.Age >= 0.0) || (signal.Direction != direction))
                                {
                                    defFunc = null; // not valid anymore
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (defFunc != null)
            {
                // A Direction attribute naming the other direction also disqualifies the
                // candidate, which keeps the input and output defaults apart although they share a
                // sample time.
                CustomStringAttribute existingDirection = ((ContainerBase)defFunc).CustomStringAttributes.FirstOrDefault(csa => csa.Name.Equals("Direction"));
                if ((existingDirection != null) && !existingDirection.Value.Equals(direction.ToString()))
                {
                    defFunc = null;
                }
            }

            if (defFunc == null)
            {
                // search by name, the named function already exists and is not appropriate in terms of sample time
                // -> modify it
                string defFuncName = String.Format(automationObjects.ModuleConfig.Name + "_Default_Function_{0}", DirectionShortString(direction));
                // Fallback by the module name followed by "_Default_Function_In" or "_Out": an
                // existing container of that name is reused with its sample time overwritten,
                // otherwise one is created; either way it gets the default description and a
                // Direction attribute.
                defFunc = iohw.IoHwAbSampleFunction.GetContainerByName(defFuncName) ?? iohw.IoHwAbSampleFunction.AddNew(defFuncName);
                defFuncRef = ((ContainerBase)defFunc).GetQualifiedName(false);
                defFunc.SampleTime = iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime;
                defFunc.Description = "Default MainFunction";

                ((ContainerBase)defFunc).CustomStringAttributes.Add(new CustomStringAttribute("Direction", direction.ToString()));
            }

            return defFunc;
        }

        /// <summary>
        /// Returns the value of 'direction' as a short string for identification.
        /// </summary>
        /// <param name="direction">the direction</param>
        /// <returns>"In" or "Out"</returns>
        private string DirectionShortString(EnumDirection direction)
        {
            // Every direction other than INPUT is reported as "Out".
            return ((direction == EnumDirection.INPUT) ? "In" : "Out");
        }

        /// <summary>
        /// Creates new or updates existing Atomic SWC that represents this abstraction module.
        /// </summary>
        private void GenerateAbstractionComponent()
        {
            // check for data maintained the main function for port connections and data maintained the attributes of the model
            CheckMainFunctionSettings(true);

            // the Value Layer must be synchronous for creating the Atomic SWC (ports, interfaces)
            if (!automationObjects.System.IsValueLayerSynchron)
            {
                // Sample-function changes from the check above remain in the model even when
                // generation stops here.
                new ErrSystemNotSynchronous().Submit();
                return;
            }

            // Create new Atomic SWC
            string swcName = automationObjects.ModuleConfig.Name + "Swc";
            // A component already linked to the module is reused; if it is an intact copy of a
            // library element it is not modified, and generation stops with an error.
            IAtomicSoftwareComponentValue swc = AutomationHelper.GetExistingAtomicSwc(automationObjects.ModuleConfig);
            if (swc != null)
            {
                if ((swc.LibraryElementLink != null) && (swc.LibraryLinkState == LibraryLinkState.IntactCopy))
                {
                    new ErrLibraryLinkOnSwc(swc).Submit();
                    return;
                }
            }
            else
            {
                // no ref to a SwcValue set yet => create a new SWC
                // check if a SWC with this name already exists-> create one with new name
                string nameTemplate = swcName;
                // Otherwise a free name is searched in the ECU composition: with "IoHwAbSwc" and
                // "IoHwAbSwc_1" taken, the loop ends on "IoHwAbSwc_2". A new component is marked
                // as an abstraction component; a reused one keeps its kind.
                int nameIndex = 0;
                for (;;)
                {
                    swc = automationObjects.EcuSwComposition.AtomicSoftwareComponents.Item(swcName);
                    if (swc == null)
                    {
                        break;
                    }

                    nameIndex++;
                    swcName = nameTemplate + String.Format("_{0}", nameIndex);
                }

                swc = automationObjects.EcuSwComposition.AtomicSoftwareComponents.Add(swcName);
                swc.Kind = torneTec.SystemDesk.Components.AutomationFacade.BasicSoftwareComponent.Abstraction;
            }

            // Ports come first because CreatePorts fills createdPorts, which
            // CreateInternalBehavior needs for runnables, events and data accesses.
            CreatePorts(swc);
            IInternalBehaviorValue ib = CreateInternalBehavior(swc);
            if (ib != null)
            {
                string implName = String.Format("Impl_{0}", automationObjects.ModuleConfig.Name);
                // The implementation named "Impl_" plus the module name is reused or created, and
                // its qualified name becomes the module's implementation reference.
                IImplementationValue impl = ib.Implementations.Item(implName) ?? ib.Implementations.Add(implName);
                ((Module)iohw).ImplementationRef = AutomationHelper.GetQualifiedName(impl);
            }
        }

        /// <summary>
        /// Creates new Ports for this Atomic SWC.
        /// Each Port will be unique, independently of the associated signals
        /// </summary>
        private void CreatePorts(IAtomicSoftwareComponentValue atomicSwc)
        {
            // usedPorts collects every port assigned in this run; the loop at the end removes all
            // other ports of the component.
            List<IPortValue> usedPorts = new List<IPortValue>();
            Dictionary<PortValue, List<IModuleContainer>> portData = CollectPortData();

            foreach (var item in portData)
            {
                if ((item.Value == null) || (item.Value.Count == 0))
                {
                    continue;
                }

                for (int i = 0; i < item.Value.Count; i++)
                {
                    IPortValue currentPort = null;
                    // Each list entry is a signal; a signal appears once per reference it has on
                    // this source port.
                    var signal = item.Value[i];
                    ISenderReceiver sr = signal as ISenderReceiver;
                    IClientServer cs = signal as IClientServer;
                    string sourcePortName = String.Empty;
                    string sourceSwcName = String.Empty;

                    if (sr != null)
                    {
                        // Only the first reference that resolves decides the port.
                        DataElementValue de = sr.DataElementRef.Select(r => iohw.GetReferenceTarget(r)).OfType<DataElementValue>().First();
                        // The element's owner is its interface, the interface's owner the source
                        // port, and the port's owner the source component; their names decide the
                        // port name.
                        BaseElement sourcePort = de.Owner.Owner;
                        sourcePortName = ((INamedEntity)sourcePort).Name;
                        sourceSwcName = ((INamedEntity)sourcePort.Owner).Name;
                    }

                    if (cs != null)
                    {
                        // Same derivation for client-server signals, from the first operation that
                        // resolves.
                        OperationValue op = cs.OperationRef.Select(r => iohw.GetReferenceTarget(r)).OfType<OperationValue>().First();
                        BaseElement sourcePort = op.Owner.Owner;
                        sourcePortName = ((INamedEntity)sourcePort).Name;
                        sourceSwcName = ((INamedEntity)sourcePort.Owner).Name;
                    }

                    // One port per source component and source port: every signal from "Ctrl"'s
                    // port "PwrIn" shares "P_Ctrl_PwrIn", reused when it already exists.
                    string portName = String.Format("P_{0}_{1}", sourceSwcName, sourcePortName);
                    currentPort = atomicSwc.Ports.Item(portName) ?? atomicSwc.Ports.Add(portName);

                    if (currentPort != null)
                    {
                        // Only a port without an interface gets one, so the first signal processed
                        // for a port decides it, and later runs leave an already configured port
                        // alone.
                        if (currentPort.Interface == null)
                        {
                            if (sr != null)
                            {
                                AddInterfaceToPort(currentPort, sr);
                            }

                            if (cs != null)
                            {
                                AddInterfaceToPort(currentPort, cs);
                            }
                        }

                        if (!usedPorts.Contains(currentPort))
                        {
                            usedPorts.Add(currentPort);
                        }

                        // The same signal arrives again when it references several elements
                        // on the same source port, and keeps its port.
                        createdPorts[signal] = currentPort;

                        // The signal stores its port's qualified name; a signal whose references
                        // lie on several source ports ends up with the port processed last.
                        if (sr != null)
                        {
                            sr.ComponentPort = (string)((NamedEntity)((IAutomationBaseInternal)currentPort).Entity).QualifiedName;
                        }

                        if (cs != null)
                        {
                            cs.ComponentPort = (string)((NamedEntity)((IAutomationBaseInternal)currentPort).Entity).QualifiedName;
                        }
                    }
                }
            }

            // remove all remaining, but unused ports
            for (int i = atomicSwc.Ports.Count - 1; i >= 0; i--)
            {
                // Ports not assigned in this run are removed, including any added by other means.
                if (!usedPorts.Contains(atomicSwc.Ports.Elements[i]))
                {
                    atomicSwc.Ports.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Collect Port data - the signals sorted by their parent port.
        /// </summary>
        /// <returns>A dictionary containing all relevant ports and their associated signals.</returns>
        private Dictionary<PortValue, List<IModuleContainer>> CollectPortData()
        {
            // Groups signals by the source port that owns each resolvable element reference;
            // unresolved references and elements not owned through an interface by a port are
            // ignored. A signal is added once per reference, so a signal with two elements on one
            // port appears twice in that port's list.
            Dictionary<PortValue, List<IModuleContainer>> portToSignals = new Dictionary<PortValue, List<IModuleContainer>>();
            foreach (ISenderReceiver sr in iohw.IoHwAbSignal.SenderReceiver)
            {
                for (int i = sr.DataElementRef.Count - 1; i >= 0; i--)
                {
                    object refTarget = iohw.GetReferenceTarget(sr.DataElementRef[i]);
                    if (refTarget != null)
                    {
                        DataElementValue de = refTarget as DataElementValue;
                        if (de != null)
                        {
                            PortValue port = de.Owner.Owner as PortValue;
                            if (port != null)
                            {
                                if (portToSignals.Keys.Contains(port))
                                {
                                    portToSignals[port].Add(sr);
                                }
                                else
                                {
                                    portToSignals.Add(port, new List<IModuleContainer>() { sr });
                                }
                            }
                        }
                    }
                }
            }

            // The same grouping for client-server signals, by the port owning each operation.
            foreach (IClientServer cs in iohw.IoHwAbSignal.ClientServer)
            {
                for (int i = cs.OperationRef.Count - 1; i >= 0; i--)
                {
                    object refTarget = iohw.GetReferenceTarget(cs.OperationRef[i]);
                    if (refTarget != null)
                    {
                        OperationValue op = refTarget as OperationValue;
                        if (op != null)
                        {
                            PortValue port = op.Owner.Owner as PortValue;
                            if (port != null)
                            {
                                if (portToSignals.Keys.Contains(port))
                                {
                                    portToSignals[port].Add(cs);
                                }
                                else
                                {
                                    portToSignals.Add(port, new List<IModuleContainer>() { cs });
                                }
                            }
                        }
                    }
                }
            }

            return portToSignals;
        }

        /// <summary>
        /// Add a specific port interface to the port. Operation is resolved by reference from module.
        /// </summary>
        /// <param name="port">Port to set the interface for.</param>
        /// <param name="signal">Signal which contains reference to interface element.</param>
        private void AddInterfaceToPort(IPortValue port, IClientServer signal)
        {
            // Each resolvable operation reference contributes its owning interface: the
            // interface's owner is taken as the source port, the interface entity is wrapped for
            // the automation layer, and ConnectPort runs with the provided flag set when the
            // interface is in P mode.
            foreach (string reference in signal.OperationRef)
            {
                if (String.IsNullOrEmpty(reference))
                {
                    // An empty or unresolved reference is skipped and the remaining references
                    // are handled.
                    continue;
                }

                OperationValue op = iohw.GetReferenceTarget(reference) as OperationValue;
                if (op == null)
                {
                    continue;
                }

                // The owner is cast to the source interface entity and its owner to the source
                // port entity; ConnectPort connects only to that exact port.
                torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ClientServerInterfaceValue owner = op.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ClientServerInterfaceValue;
                PortValue sourcePort = owner.Owner as PortValue;
                IClientServerInterfaceValue intf = new torneTec.SystemDesk.Components.AutomationFacade.ClientServerInterfaceValue(automationObjects.SystemDesk, owner);
                ConnectPort(sourcePort, port, intf, intf.InterfaceMode == InterfaceClass.P);
            }
        }

        /// <summary>
        /// Add a specific port interface to the port. Operation is resolved by reference from module.
        /// </summary>
        /// <param name="port">Port to set the interface for.</param>
        /// <param name="signal">Signal which contains reference to interface element.</param>
        private void AddInterfaceToPort(IPortValue port, ISenderReceiver signal)
        {
            // Same as the client-server variant, but for data elements and sender-receiver
            // interfaces.
            foreach (string reference in signal.DataElementRef)
            {
                if (String.IsNullOrEmpty(reference))
                {
                    continue;
                }

                DataElementValue dataElement = iohw.GetReferenceTarget(reference) as DataElementValue;
                if (dataElement == null)
                {
                    continue;
                }

                torneTec.SystemDesk.Entities.SoftwareSystems.Interface.SenderReceiverInterfaceValue owner = dataElement.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.SenderReceiverInterfaceValue;
                PortValue sourcePort = owner.Owner as PortValue;
                ISenderReceiverInterfaceValue intf = new torneTec.SystemDesk.Components.AutomationFacade.SenderReceiverInterfaceValue(automationObjects.SystemDesk, owner);
                ConnectPort(sourcePort, port, intf, intf.InterfaceMode == InterfaceClass.P);
            }
        }

        /// <summary>
        /// Connects the swc port to the BSW port that matches their interface.
        /// </summary>
        /// <param name="aswcPortEnt">The port entity of the application SWC</param>
        /// <param name="port">The port to connect with the BSW port</param>
        /// <param name="intf">The interface of both ports</param>
        /// <param name="provided">true if 'intf' should provide a connection; false otherwise</param>
        private void ConnectPort(PortValue aswcPortEnt, IPortValue port, IBaseOfInterface intf, bool provided)
        {
            // A null interface ends without changes.
            if (intf == null)
            {
                return;
            }

            // Without a library interface type nothing happens. Otherwise the interface is added
            // to the port as provided or required, and the partner candidates are the ports of ECU
            // components that carry the interface on the opposite side.
            LibraryInterfaceType pcInterfaceValue = AutomationHelper.GetInterfaceType(intf);
            if (pcInterfaceValue != null)
            {
                try
                {
                    AutomationHelper.AddInterfaceToPort(pcInterfaceValue, port, provided);
                    // Use port with matching interface name to create connection to aswc port
                    Dictionary<IPortValue, IAtomicSoftwareComponentValue> existingConnectables = AutomationHelper.GetPortsOfSwcsWithInterface(automationObjects.EcuConfig, pcInterfaceValue, !provided);
                    foreach (IPortValue target in existingConnectables.Keys)
                    {
                        IAutomationBaseInternal internalTarget = target as IAutomationBaseInternal;
                        // Only the candidate whose entity is the application port owning the
                        // referenced element is connected; other components with the same
                        // interface are left alone.
                        if ((internalTarget != null) && internalTarget.Entity.Equals(aswcPortEnt))
                        {
                            bool existing = false;
                            // An existing connection in either port order counts, so repeated runs
                            // add no duplicate connection.
                            foreach (IBswConnection connection in automationObjects.EcuConfig.BswConnections.Elements)
                            {
                                if (((connection.FirstPort == port) && (connection.SecondPort == target)) ||
                                    ((connection.FirstPort == target) && (connection.SecondPort == port)))
                                {
                                    existing = true;
                                    break;
                                }
                            }

                            if (!existing)
                            {
                                // The new connection lists the abstraction port first and the
                                // application port second.
                                automationObjects.EcuConfig.BswConnections.Add(port, target);
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception while adding the interface or connecting becomes one message
                    // and is discarded, and the caller continues with its remaining references.
                    new ExcPortConnection().Submit();
                }
            }
        }

        /// <summary>
        /// Creates an Internal Behavior for this Atomic SWC.
        /// </summary>
        private IInternalBehaviorValue CreateInternalBehavior(IAtomicSoftwareComponentValue atomicSwc)
        {
            // The internal behavior "IB_" plus the module name is reused or created, and every
            // other internal behavior of the component is removed; the kept one's index is looked
            // up on each pass because removals shift it.
            string ibName = "IB_" + automationObjects.ModuleConfig.Name;
            IInternalBehaviorValue ib = atomicSwc.InternalBehaviors.Item(ibName) ?? atomicSwc.InternalBehaviors.Add(ibName);

            // remove other internal behaviors
            if (atomicSwc.InternalBehaviors.Count > 1)
            {
                for (int i = atomicSwc.InternalBehaviors.Count - 1; i >= 0; i--)
                {
                    if (i != atomicSwc.InternalBehaviors.IndexOf(ib))
                    {
                        atomicSwc.InternalBehaviors.RemoveAt(i);
                    }
                }
            }

            // Main-function runnables are needed when any sender-receiver signal exists, or, as
            // set below, when a client-server signal has a positive effective age.
            bool needsMainFunctionRunnables = ((iohw.IoHwAbSignal.SenderReceiver.Count > 0));
            bool needsInitFunction = false;
            List<IRunnableValue> usedRunnables = new List<IRunnableValue>();

            foreach (IClientServer signal in iohw.IoHwAbSignal.ClientServer)
            {
                // A negative age counts as the module default sample time; with a default of
                // 0.010, an age of -1 counts as 0.010.
                double signalAge = (signal.Age >= 0.0) ? signal.Age : iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime;
                needsMainFunctionRunnables |= (signalAge > 0.0);

                // Only signals that received a port get a runnable; each operation is then looked
                // up by name on that port's interface rather than on the source interface.
                if (createdPorts.ContainsKey(signal))
                {
                    // A port whose interface was never set yields null, and the signal then gets
                    // no runnable.
                    IClientServerInterfaceValue intf = (IClientServerInterfaceValue)createdPorts[signal].Interface;
                    if (intf != null)
                    {
                        foreach (string reference in signal.OperationRef)
                        {
                            OperationValue op = iohw.GetReferenceTarget(reference) as OperationValue;
                            if (op != null)
                            {
                                // One runnable per signal, named after it, with "IoHwAb_" plus
                                // that name as symbol; several operations of one signal share this
                                // runnable.
                                string runnableName = signal.GetName();
                                IRunnableValue runnable = ib.Runnables.Item(runnableName) ?? ib.Runnables.Add(runnableName);
                                runnable.Symbol = String.Format("IoHwAb_{0}", runnableName);

                                // create Event / associate operation with runnable
                                string opEventName = String.Format("Ev_{0}", signal.GetName());
                                IOperationValue operation = intf.Operations.Item(op.Name);

                                if (operation != null)
                                {
                                    // A provided operation triggers the runnable through an
                                    // operation-invoked event "Ev_" plus the signal name; an event
                                    // that lost its operation is replaced, and the runnable is
                                    // marked as not invocable concurrently.
                                    if (operation.IsProvided)
                                    {
                                        IOperationInvokedEventValue opEvent = ib.RteEvents.Item(opEventName) as IOperationInvokedEventValue;
                                        if ((opEvent != null) && (opEvent.AssociatedElement == null))
                                        {
                                            // if event exists but without associated operation -> remove event once and create a new one
                                            ib.RteEvents.Remove(opEvent);
                                            opEvent = null;
                                        }

                                        if (opEvent == null)
                                        {
                                            opEvent = ib.RteEvents.AddOperationInvokedEvent(opEventName, operation);
                                        }

                                        if (!runnable.TriggerEvents.Contains(opEvent))
                                        {
                                            runnable.TriggerEvents.Add(opEvent);
                                        }

                                        runnable.CanBeInvokedConcurrently = false;
                                    }
                                    else if (operation.IsRequired)
                                    {
                                        // A required operation is called directly from the
                                        // runnable with timeout 0; an access that lost its
                                        // operation is replaced first.
                                        IOperationAccessValue access = runnable.OperationAccesses.Item(operation.Name);
                                        if ((access != null) && (access.AssociatedOperation == null))
                                        {
                                            runnable.OperationAccesses.Remove(access);
                                            access = null;
                                        }

                                        if (access == null)
                                        {
                                            access = runnable.OperationAccesses.Add(operation);
                                        }

                                        access.AccessType = OperationAccessType.Direct;
                                        access.Timeout = 0.0;
                                    }

                                    if (signalAge > 0.0)
                                    {
                                        if (!String.IsNullOrEmpty(signal.SampleFunctionRef))
                                        {
                                            IIoHwAbSampleFunction func = iohw.GetReferenceTarget(signal.SampleFunctionRef) as IIoHwAbSampleFunction;
                                            if (func != null)
                                            {
                                                // An init function is needed when a signal's
                                                // effective age exceeds its function's sample time:
                                                // age 0.1 on a function sampling at 0.01 sets the
                                                // flag, equal values do not.
                                                needsInitFunction |= ((signalAge > 0.0) && (signalAge > func.SampleTime));
                                            }
                                        }
                                    }

                                    // The runnable is added once per resolved operation; repeats
                                    // are harmless because only membership is tested later.
                                    usedRunnables.Add(runnable);
                                }
                            }
                        }
                    }
                }
            }

            // The task-mapping helpers below work on the ECU configuration entity rather than its
            // automation wrapper.
            EcuConfiguration ecuConfigEntity = (EcuConfiguration)((IAutomationBaseInternal)automationObjects.EcuConfig).Entity;
            if (needsMainFunctionRunnables)
            {
                // Counts sample functions per task name: the first function with a given sample
                // time gets 0, the next one 1, and that number is passed to MapMainFunctionToTask.
                Dictionary<string, long> taskNameCounts = new Dictionary<string, long>();
                foreach (IIoHwAbSampleFunction func in iohw.IoHwAbSampleFunction)
                {
                    // One non-concurrent runnable per sample function, named after the function
                    // and using that name as symbol.
                    string runnableName = func.GetName();
                    IRunnableValue runnable = ib.Runnables.Item(runnableName) ?? ib.Runnables.Add(runnableName);
                    runnable.Symbol = runnableName;
                    runnable.CanBeInvokedConcurrently = false;
                    RunnableValue runnableEnt = (RunnableValue)((IAutomationBaseInternal)runnable).Entity;

                    // Example: sample time 0.01 gives "IoHwAb_MainFunctionTask_0_01s" when the
                    // culture writes a period.
                    string taskName = String.Format("IoHwAb_MainFunctionTask_{0}s", func.SampleTime).Replace(".", "_");
                    if (!taskNameCounts.ContainsKey(taskName))
                    {
                        taskNameCounts.Add(taskName, 0);
                    }
                    else
                    {
                        taskNameCounts[taskName]++;
                    }

                    // An existing task mapping of the runnable is reused; only an unmapped
                    // runnable is mapped to a task with the computed name. The task's sample time
                    // is then set to the function's.
                    EcuConfigurationContainer osTask = BswcHelper.GetOsTaskForMainFunction(ecuConfigEntity, runnableEnt)
                                             ?? BswcHelper.MapMainFunctionToTask(runnableEnt, taskName, ecuConfigEntity, taskNameCounts[taskName]);

                    BswcHelper.SetTaskSampleTime(osTask, func.SampleTime);

                    string funcRef = ((ContainerBase)func).GetQualifiedName(false);
                    foreach (ISenderReceiver signal in iohw.IoHwAbSignal.SenderReceiver)
                    {
                        double signalAge = (signal.Age >= 0.0) ? signal.Age : iohw.IoHwAbGeneral.DefaultSampleFunctionSampleTime;

                        // A sender-receiver signal gets data accesses on this runnable when it has
                        // a port and references exactly this function; each data element is looked
                        // up by name on the port's interface.
                        if (createdPorts.ContainsKey(signal) && !String.IsNullOrEmpty(signal.SampleFunctionRef) && funcRef.Equals(signal.SampleFunctionRef))
                        {
                            ISenderReceiverInterfaceValue intf = (ISenderReceiverInterfaceValue)createdPorts[signal].Interface;
                            foreach (string dataElementRef in signal.DataElementRef)
                            {
                                DataElementValue de = iohw.GetReferenceTarget(dataElementRef) as DataElementValue;
                                if (de != null)
                                {
                                    IDataElementValue interfaceDataElement = intf.DataElements.Item(de.Name);
                                    // An access already tied to the same interface data element
                                    // prevents a duplicate.
                                    bool existing = runnable.DataAccesses.Elements.Any(da => da.AssociatedInterfaceElement.Equals(interfaceDataElement));
                                    if (!existing)
                                    {
                                        runnable.DataAccesses.Add(interfaceDataElement);
                                    }

                                    // The init-function rule from the client-server loop applies
                                    // here to each sender-receiver signal with a positive
                                    // effective age.
                                    if (signalAge > 0.0)
                                    {
                                        IIoHwAbSampleFunction signalFunc = iohw.GetReferenceTarget(signal.SampleFunctionRef) as IIoHwAbSampleFunction;
                                        if (signalFunc != null)
                                        {
                                            needsInitFunction |= ((signalAge > 0.0) && (signalAge > signalFunc.SampleTime));
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Every sample function's runnable is kept, whether or not any data access was
                    // added to it.
                    usedRunnables.Add(runnable);
                }
            }

            if (needsInitFunction)
            {
                // The init runnable is reused or created under a fixed name.
                IRunnableValue initRunnable = ib.Runnables.Item("InitFunction") ?? ib.Runnables.Add("InitFunction");
                initRunnable.Symbol = String.Format("IoHwAb_{0}", "InitFunction");
                usedRunnables.Add(initRunnable);
            }

            {
                // Runnables not used in this run are removed backwards, together with the RTE
                // events that trigger them.
                for (int i = ib.Runnables.Count - 1; i >= 0; i--)
                {
                    IRunnableValue rValue = ib.Runnables.Elements[i];
                    if (!usedRunnables.Contains(rValue))
                    {
                        if (rValue.TriggerEvents.Count > 0)
                        {
                            for (int j = rValue.TriggerEvents.Count - 1; j >= 0; j--)
                            {
                                ib.RteEvents.Remove(rValue.TriggerEvents.Elements[j]);
                            }
                        }

                        ib.Runnables.Remove(rValue);
                    }
                }

                // The internal behavior is returned even when no runnable is left in it.
                return ib;
            }
        }

        /// <summary>
        /// Updates the internal behaviors task references to match the signal properties
        /// and to make sure the tasks exist.
        /// </summary>
        private void UpdateTaskReferences()
        {
            // The component is reached through the module configuration named like the abstraction
            // module; without it nothing can be mapped and an error is reported.
            IModuleConfiguration mc = automationObjects.EcuConfig.ModuleConfigurations.Item(iohw.GetName()) as IModuleConfiguration;
            IAtomicSoftwareComponentValue atomic = AutomationHelper.GetExistingAtomicSwc(mc);
            if (atomic == null)
            {
                new ErrAtomicSwcDoesNotExist(automationObjects.ModuleConfig).Submit();
                return;
            }

            // Runnables are looked up in the internal behavior the ECU configuration has selected
            // for the component, and stale tasks are removed through its selected implementation.
            IInternalBehaviorValue ib = automationObjects.EcuConfig.GetSelectedInternalBehavior(atomic);
            IImplementationValue impl = automationObjects.EcuConfig.GetSelectedImplementation(atomic);

            // Stale tasks are removed before any task is looked up or created.
            RemoveUnusedTasks(impl);

            EcuConfiguration entity = (EcuConfiguration)((IAutomationBaseInternal)automationObjects.EcuConfig).Entity;
            Dictionary<string, string> mainTaskReferences = new Dictionary<string, string>();
            // Maps each sample function's qualified name to the path of the OS task its runnable
            // is mapped to. A function without a runnable is reported and skipped; a runnable
            // without a task stops the whole update with Success false, before any group gets a
            // task reference.
            foreach (IIoHwAbSampleFunction func in iohw.IoHwAbSampleFunction)
            {
                IRunnableValue runnable = ib.Runnables.Item(func.GetName());
                if (runnable == null)
                {
                    new ErrMissingRunnableForSampleFunction(func, atomic).Submit();
                    continue;
                }

                EcuConfigurationContainer osTask = BswcHelper.GetOsTaskForMainFunction(entity, (RunnableValue)((IAutomationBaseInternal)runnable).Entity);
                if (osTask != null)
                {
                    mainTaskReferences.Add(((ContainerBase)func).GetQualifiedName(false), osTask.ARPath);
                }
                else
                {
                    new ErrRunnableNotMappedToTask().Submit();
                    Success = false;
                    return;
                }
            }
            // Each sender-receiver signal's group receives the task of its sample function; with
            // members on different functions the last one visited decides, a case ValidateGroup
            // reports.
            foreach (ISenderReceiver item in iohw.IoHwAbSignal.SenderReceiver)
            {
                // A signal whose group reference does not resolve is reported and left out.
                IIoHwAbSignalGroup group = iohw.GetReferenceTarget(item.SignalGroupRef) as IIoHwAbSignalGroup;
                if (group == null)
                {
                    new ErrNotAssignedToGroup(item).Submit();
                    continue;
                }

                if (String.IsNullOrEmpty(item.SampleFunctionRef))
                {
                    new ErrNotAssignedFunction(item).Submit();
                    continue;
                }

                if (mainTaskReferences.ContainsKey(item.SampleFunctionRef))
                {
                    group.OsTaskRef = mainTaskReferences[item.SampleFunctionRef];
                }
            }

            // Client-server signals are handled by age: exactly zero gets an event-driven task,
            // other ages the task of their sample function.
            foreach (IClientServer item in iohw.IoHwAbSignal.ClientServer)
            {
                // An empty reference and an unresolved one lead to the same message.
                if (String.IsNullOrEmpty(item.SignalGroupRef))
                {
                    new ErrNotAssignedToGroup(item).Submit();
                    continue;
                }

                IIoHwAbSignalGroup group = iohw.GetReferenceTarget(item.SignalGroupRef) as IIoHwAbSignalGroup;
                if (group == null)
                {
                    new ErrNotAssignedToGroup(item).Submit();
                }
                else if (item.Age == 0)
                {
                    // Age is compared by exact equality here, whereas grouping used
                    // Double.Epsilon; the sample function reference is cleared for these signals.
                    item.SampleFunctionRef = String.Empty; // explicitly disable sample function, not necessary
                    string runnableName = item.GetName();

                    // determine max accessor prio
                    long maxPrio = 0;
                    // The task priority is set one above the highest priority among the tasks that
                    // call the signal's operations; DetermineMaxAccessedPriority also follows
                    // server runnables further up. Example: callers on tasks with priorities 3 and
                    // 7 give maxPrio 7 and a task priority of 8.
                    foreach (string operationRef in item.OperationRef)
                    {
                        if (!String.IsNullOrEmpty(operationRef))
                        {
                            OperationValue op = iohw.GetReferenceTarget(operationRef) as OperationValue;
                            if (op != null)
                            {
                                long opMaxPrio = DetermineMaxAccessedPriority(op.AccessingRunnables);
                                maxPrio = Math.Max(opMaxPrio, maxPrio);
                            }
                        }
                    }

                    //using tasks for these signals
                    string taskRef;
                    // TaskHelper decides whether the signal needs its own task; when it does not,
                    // the returned reference is used for the group directly.
                    if (TaskHelper.CheckIfTaskNeeded(iohw, rte, item, out taskRef))
                    {
                        // Without a runnable named after the signal no task is assigned, and the
                        // group keeps its previous task reference.
                        IRunnableValue runnableValue = ib.Runnables.Item(runnableName);

                        if (runnableValue != null)
                        {
                            IOsTask newTask;
                            string mappedTaskRef;
                            // An unmapped runnable gets the task "IoHwAb_Task_" plus the signal
                            // name, reused by name if present, with schedule NON and the computed
                            // priority.
                            if (!TaskHelper.GetRunnableMappedTaskRef(ib, runnableName, rte, out mappedTaskRef))
                            {
                                string taskName = String.Format("IoHwAb_Task_{0}", item.GetName());
                                newTask = ios.OsTask.FirstOrDefault(task => task.GetName().Equals(taskName)) ?? ios.OsTask.AddNew(taskName);
                                newTask.OsTaskSchedule = EnumOsTaskSchedule.NON;
                                //assign new priority on top of existing
                                newTask.OsTaskPriority = maxPrio + 1;
                            }
                            else
                            {
                                // A mapped task is resolved in the OS module; if it does not
                                // resolve there, no task is set.
                                newTask = ios.GetReferenceTarget(mappedTaskRef) as IOsTask;
                                if (newTask != null)
                                {
                                    // A mapped task is adjusted only if this runnable is its sole
                                    // runnable; otherwise a mapping error is reported and Success
                                    // becomes false, while the remaining signals are still
                                    // processed.
                                    int numExistingRunnables = TaskHelper.CountRunnablesInTask(mappedTaskRef, rte);
                                    if (numExistingRunnables > 1)
                                    {
                                        new ErrTaskMapping(newTask, runnableName).Submit();
                                        Success = false;
                                    }
                                    else
                                    {
                                        newTask.OsTaskSchedule = EnumOsTaskSchedule.NON;
                                        newTask.OsTaskPriority = maxPrio + 1;
                                    }
                                }
                            }

                            // The group points to the task by qualified name.
                            if (newTask != null)
                            {
                                group.OsTaskRef = ((ContainerBase)newTask).GetQualifiedName(false);
                            }
                        }
                    }
                    else
                    {
                        group.OsTaskRef = taskRef;
                    }
                }
                else if (String.IsNullOrEmpty(item.SampleFunctionRef))
                {
                    // A periodic client-server signal without a sample function is reported, and
                    // its group's task reference is left as it was.
                    new ErrNotAssignedFunction(item).Submit();
                }
                else if (mainTaskReferences.ContainsKey(item.SampleFunctionRef))
                {
                    // Periodic client-server signals get the task of their sample function, as
                    // sender-receiver signals do; a function missing from the map leaves the
                    // group's reference unchanged.
                    group.OsTaskRef = mainTaskReferences[item.SampleFunctionRef];
                }
            }
        }

        /// <summary>
        /// if the runnable maps to a OS task
        /// the SW component's internal behavior does not reference the task any more
        /// therefore the OS task is removed from the OS object, too)
        /// </summary>
        private void RemoveUnusedTasks(IImplementationValue impl)
        {
            // Without an implementation there is nothing to match against the RTE.
            if (impl == null)
            {
                return;
            }

            ISwComponentInstance instance = null;
            string implRef = (string)((NamedEntity)((IAutomationBaseInternal)impl).Entity).QualifiedName;
            // The RTE component instance is the first whose implementation reference equals the
            // implementation's qualified name; when none matches, no task mapping exists and
            // nothing is removed.
            foreach (ISwComponentInstance item in rte.SwComponentInstance)
            {
                if (!String.IsNullOrEmpty(implRef) && (implRef == item.ImplementationRef))
                {
                    instance = item;
                    break;
                }
            }

            if (instance == null)
            {
                // no container -> no task mapping
                // doesn't say that the internal behavior isn't mapped though (check needed if it is referenced at all)
                return;
            }

            List<string> removeTasks = new List<string>();
            // A task becomes a removal candidate when one of this instance's runnable mappings
            // points to it, its name starts with "IoHwAb", and TaskHelper counts no runnables in
            // it.
            foreach (IRunnableEntityMapping item in instance.RunnableEntityMapping)
            {
                string mappedTaskRef = item.MappedToTaskRef;
                if (!String.IsNullOrEmpty(mappedTaskRef))
                {
                    IOsTask mappedTask = ios.GetReferenceTarget(mappedTaskRef) as IOsTask;
                    if (mappedTask != null)
                    {
                        if (mappedTask.GetName().StartsWith("IoHwAb"))
                        {
                            // filtered for tasks starting with IoHwAb: since the runnable has a mapping, 
                            // this mapping was previously created by the generator and must be removed if no longer used
                            int numRunnables = TaskHelper.CountRunnablesInTask(mappedTaskRef, rte);
                            if (numRunnables == 0)
                            {
                                removeTasks.Add(mappedTaskRef);
                            }
                        }
                    }
                }
            }

            // With no candidates the OS task list is not scanned.
            if (removeTasks.Count == 0)
            {
                return;
            }

            // Tasks are removed backwards, comparing each task's qualified name with the collected
            // mapping references.
            for (int i = ios.OsTask.Count - 1; i >= 0; i--)
            {
                string taskRef = ((ContainerBase)ios.OsTask[i]).GetQualifiedName(false);
                if (removeTasks.Contains(taskRef))
                {
                    ios.OsTask.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns the highest priority among the OS tasks the given runnables are mapped to, 0 if
        /// none is mapped, and warns about mapped tasks whose schedule is not NON. A runnable that
        /// is itself triggered by an operation-invoked event also contributes, recursively, the
        /// priorities of the runnables calling that operation. Example: caller R runs on priority 4
        /// and is triggered by an operation called from S on priority 9, giving 9.
        /// </summary>
        private long DetermineMaxAccessedPriority(IEnumerable<RunnableValue> accessedBy)
        {
            long maxPrio = 0;
            foreach (var runnable in accessedBy)
            {
                string taskRef;
                if (TaskHelper.GetRunnableMappedTaskRef(runnable, rte, out taskRef))
                {
                    IOsTask task = ios.GetReferenceTarget(taskRef) as IOsTask;
                    if (task != null)
                    {
                        if (task.OsTaskSchedule != EnumOsTaskSchedule.NON)
                        {
                            new WarnSetScheduleFull(task).Submit();
                        }

                        maxPrio = Math.Max(task.OsTaskPriority, maxPrio);
                    }
                }

                // check for OperationInvoked Events
                IEntityList<RteEventValue> events = ((InternalBehaviourEntityValue)runnable.Owner).RteEvents;
                foreach (RteEventValue item in events)
                {
                    // Only operation-invoked events that trigger this runnable count; each leads
                    // to the callers of its operation, so priorities propagate along chains of
                    // server calls.
                    OperationInvokedEventValue opEv = item as OperationInvokedEventValue;
                    if ((opEv != null) && item.RunnableValue.Equals(runnable))
                    {
                        OperationValue op = ((OperationRelatedRteEventValue)opEv).AssociatedOperation;
                        long opMaxPrio = DetermineMaxAccessedPriority(op.AccessingRunnables);
                        maxPrio = Math.Max(opMaxPrio, maxPrio);
                    }
                }
            }

            return maxPrio;
        }
    }
}
