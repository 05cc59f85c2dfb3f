/*
 * Looks up and edits the mapping of runnables to OS tasks held in an RTE configuration. The
 * GetRunnableMappedTaskRef overloads narrow a behaviour and runnable name down to a runnable
 * entity. They then scan every component instance's runnable mappings for that runnable's
 * qualified name. GetCallingTasks collects the tasks of the runnables that access given
 * operations, and CheckIfTaskNeeded combines this with IsExtendedTask to decide whether a
 * client-server signal needs a task. MapRunnableToTask finds or creates the component instance and
 * mapping. The class holds no state of its own; everything is read from and written to the passed
 * rte.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DialogFoundation.DialogBase.Data;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using System;
using torneTec.SystemDesk.Components.AutomationFacade;

using RunnableValue = torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.RunnableValue;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Internal
{
    internal partial class TaskHelper
    {
        /// <summary>
        /// Finds the first runnable with the given name and delegates to the RunnableValue
        /// overload. A null behaviour or an unmatched name returns false with taskRef empty.
        /// </summary>
        public static bool GetRunnableMappedTaskRef(InternalBehaviourEntityValue behaviour, string runnableName, IRte rte, out string taskRef)
        {
            taskRef = string.Empty;
            if (behaviour == null)
            {
                return false;
            }
            var runnable = behaviour.Runnables.FirstOrDefault(item => item.Name == runnableName);
            if (runnable == null)
            {
                return false;
            }
            return GetRunnableMappedTaskRef(runnable, rte, out taskRef);
        }

        public static bool GetRunnableMappedTaskRef(IInternalBehaviorValue behavior, string runnableName, IRte rte, out string taskRef)
        {
            taskRef = string.Empty;
            if (behavior == null)
            {
                return false;
            }
            // As in the entity overload, a missing name is handled by the null check below.
            IRunnableValue runnable = behavior.Runnables.Item(runnableName);
            if (runnable == null)
            {
                return false;
            }
            // Unwraps the automation object to its underlying entity so the entity overload can
            // compare qualified names; the entity must be a RunnableValue for this cast to
            // succeed.
            return GetRunnableMappedTaskRef((RunnableValue)((IAutomationBaseInternal)runnable).Entity, rte, out taskRef);
        }

        public static bool GetRunnableMappedTaskRef(RunnableValue runnable, IRte rte, out string taskRef)
        {
            taskRef = string.Empty;
            if (runnable == null)
            {
                return false;
            }
            // Mappings refer to runnables by qualified name string, so matching is purely textual
            // against RunnableRef.
            string runnableRef = (string)runnable.QualifiedName;
            // Instances are scanned in collection order, so the result comes from the first
            // matching mapping across all instances.
            foreach (ISwComponentInstance currentSwInstance in rte.SwComponentInstance)
            {
                foreach (IRunnableEntityMapping currMapping in currentSwInstance.RunnableEntityMapping)
                {
                    // The first mapping of this runnable that names a task wins; mappings without
                    // a task reference are skipped, so taskRef stays empty when none names one.
                    if (runnableRef == currMapping.RunnableRef && !string.IsNullOrEmpty(currMapping.MappedToTaskRef))
                    {
                        taskRef = currMapping.MappedToTaskRef;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Counts distinct runnables mapped to taskRef across instances. For example, mappings A→T
        /// in two instances plus B→T give 2, because A is counted once.
        /// </summary>
        internal static int CountRunnablesInTask(string taskRef, IRte rte)
        {
            List<string> runnableRefs = new List<string>();
            foreach (ISwComponentInstance currentSwInstance in rte.SwComponentInstance)
            {
                // Instances that have neither a service prototype reference nor a component
                // instance reference are left out of the count.
                if (currentSwInstance.ServiceComponentPrototypeRef != null || currentSwInstance.SoftwareComponentInstanceRef != null)
                {
                    foreach (IRunnableEntityMapping currMapping in currentSwInstance.RunnableEntityMapping)
                    {
                        if (currMapping.MappedToTaskRef.Equals(taskRef) && !runnableRefs.Contains(currMapping.RunnableRef))
                        {
                            runnableRefs.Add(currMapping.RunnableRef);
                        }
                    }
                }
            }
            return runnableRefs.Count;
        }

        /// <summary>
        /// Expects the runnable's parent to be an implementation whose parent is an atomic software
        /// component. The instance is looked up by component name first, then by implementation
        /// reference, and is created only when both fail.
        /// </summary>
        public static void MapRunnableToTask(IRunnableValue runnable, string taskRef, IRte rte)
        {
            IImplementationValue implementation = runnable.Parent as IImplementationValue;
            IAtomicSoftwareComponentValue atomicSwComponent = implementation.Parent as IAtomicSoftwareComponentValue;
            ISwComponentInstance swInstance = rte.SwComponentInstance.GetContainerByName(atomicSwComponent.Name);
            if (swInstance == null)
            {
                string implementationQRef = (string)((NamedEntity)((IAutomationBaseInternal)implementation).Entity).QualifiedName;
                foreach (ISwComponentInstance currentSwInstance in rte.SwComponentInstance)
                {
                    // An empty implementation qualified name never matches, so such components
                    // fall through to creating a new instance.
                    if (!string.IsNullOrEmpty(implementationQRef) && implementationQRef == currentSwInstance.ImplementationRef)
                    {
                        swInstance = currentSwInstance;
                        break;
                    }
                }
            }
            if (swInstance == null)
            {
                swInstance = rte.SwComponentInstance.AddNew(atomicSwComponent.Name);
            }
            IRunnableEntityMapping currRunnableMapping = null;
            // A mapping of this runnable to taskRef is kept; otherwise one is added.
            foreach (IRunnableEntityMapping currMapping in swInstance.RunnableEntityMapping)
            {
                if (taskRef.Equals(currMapping.MappedToTaskRef) && currMapping.RunnableRef == (string)((NamedEntity)((IAutomationBaseInternal)runnable).Entity).QualifiedName)
                {
                    currRunnableMapping = currMapping;
                    break;
                }
            }
            if (currRunnableMapping == null)
            { 
                // A new mapping is named after the runnable and placed at position 0 in the task.
                // Its event reference is taken from the runnable's first trigger event when it has
                // one.
                currRunnableMapping = swInstance.RunnableEntityMapping.AddNew(runnable.Name);
                currRunnableMapping.MappedToTaskRef = taskRef;
                currRunnableMapping.PositionInTask = 0;
                currRunnableMapping.RunnableRef = (string)((NamedEntity)((IAutomationBaseInternal)runnable).Entity).QualifiedName;
                if(runnable.TriggerEvents.Count > 0)
                {
                    // The trigger event collection exposes its elements as an object array; only
                    // element 0 is used, and it is unwrapped to its entity for the qualified name.
                    currRunnableMapping.RTEEventRef = (string)((NamedEntity)((IAutomationBaseInternal)((object[])runnable.TriggerEvents.Elements)[0]).Entity).QualifiedName;
                }
            }
        }

        /// <summary>
        /// A task counts as extended only when some used OS activation for exactly this task
        /// reference expects an EXTENDED task type; an empty reference is never extended.
        /// </summary>
        internal static bool IsExtendedTask(string taskRef, IRte rte)
        {
            if (string.IsNullOrEmpty(taskRef))
            {
                return false;
            }
            foreach (IRteUsedOsActivation currActiv in rte.RteOsInteraction.RteUsedOsActivation)
            {
                if (currActiv.RteActivationOsTaskRef == taskRef && currActiv.RteExpectedTaskType == EnumRteExpectedTaskType.EXTENDED)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides from the tasks calling the signal's operations. No resolvable operation returns
        /// false with taskRef empty. Exactly one calling task and no unmapped runnables sets
        /// taskRef and returns whether that task is extended. One task plus an unmapped runnable
        /// sets taskRef but returns true. Zero or several tasks leave taskRef empty and return
        /// true.
        /// </summary>
        internal static bool CheckIfTaskNeeded(IIoHwAb iohw, IRte rte, IClientServer signal, out string taskRef)
        { 
            taskRef = string.Empty;
            List<OperationValue> currOperations = new List<OperationValue>();
            OperationValue connectedOperation;
            foreach (string operationRef in signal.OperationRef)
            {
                if (!string.IsNullOrEmpty(operationRef))
                {
                    connectedOperation = iohw.GetReferenceTarget(operationRef) as OperationValue;
                    if (connectedOperation != null)
                    {
                        currOperations.Add(connectedOperation);
                    }
                }
            }
            if (currOperations.Count == 0)
            {
                return false;
            }

            int emptyRefs;
            List<string> callingTargets = GetCallingTasks(rte, currOperations, out emptyRefs);
            bool isExtended = false;
            // The extended check is meaningful only when a single task calls the operations;
            // otherwise the method returns true regardless.
            if (callingTargets.Count == 1)
            {
                isExtended = IsExtendedTask(callingTargets[0], rte);
            }
            if (callingTargets.Count == 1)
            {
                taskRef = callingTargets[0];
            }
            if (callingTargets.Count == 1 && emptyRefs == 0)
            {
                return isExtended;
            }
            return true;
        }

        /// <summary>
        /// Returns distinct task references in first-seen order. emptyRefs counts every accessing
        /// runnable without a mapped task, once per operation it accesses. For example, op1
        /// accessed by R1 (task T1) and R2 (unmapped), and op2 accessed by R1, give [T1] with
        /// emptyRefs 1.
        /// </summary>
        internal static List<string> GetCallingTasks(IRte rte, IEnumerable<OperationValue> operations, out int emptyRefs)
        {
            List<string> returnValue = new List<string>();
            emptyRefs = 0;
            string taskRef;
            foreach(OperationValue operation in operations)
            {
                if (operation != null)
                {
                    foreach (RunnableValue currRunnable in operation.AccessingRunnables)
                    {
                        // The boolean result is ignored because taskRef is reset to empty on every
                        // call and stays empty when no mapping names a task.
                        GetRunnableMappedTaskRef(currRunnable, rte, out taskRef);
                        if (!string.IsNullOrEmpty(taskRef))
                        {
                            if (!returnValue.Contains(taskRef))
                            {
                                returnValue.Add(taskRef);
                            }
                        }
                        else 
                        {
                          emptyRefs++;
                        }
                    }
                }
            }
            return returnValue;
        }
    }
}
