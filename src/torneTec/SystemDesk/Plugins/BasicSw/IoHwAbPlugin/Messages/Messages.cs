#region Using directives

using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Libraries.BSWPluginBase; 
using System.Globalization;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using torneTec.SystemDesk.Components.AutomationFacade;
using System;
using torneTec.SystemDesk.Entities.SoftwareSystems.Basetypes;

#endregion

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAbPlugin.Messages
{

    #region class ErrNotSelectedModule

    /// <summary>
    /// The selected module is not a IoHwAB.
    /// </summary>
    /// <remarks>                      
    /// The selected module is no type of IO_HW_AB.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Select the right module.
    /// <br/>
    /// </remarks>                     
    public class ErrNotSelectedModule : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNotSelectedModule()
            : base(Severity.Error)
        {
            // Initialize runs before any AddParameter call, so the identifying fields are already
            // set when parameters are attached.
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            // Every message class here uses the same ModuleName, MainModuleNumber and
            // SubModuleNumber, so only MessageCode tells the messages apart; a new message needs
            // the next unused code.
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            // The codes in this file run from 1001 to 1036 with no gaps, one per class, so an
            // existing code must not be reused or renumbered.
            MessageCode = 1001;
            // PopupBox is used by almost every message here; only WarnExistSwc uses MessageBar and
            // ErrReferencesNotResolved uses Popup.
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class ErrSystemDeskApp

    /// <summary>
    /// SystemDesk object could not be obtained.
    /// </summary>
    /// <remarks>                      
    /// SystemDesk object to access the SystemDesk features could not be obtained.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Try to reopen the project.
    /// <br/>
    /// </remarks>                     
    public class ErrSystemDeskApp : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrSystemDeskApp()
            : base(Severity.Error)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1002;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class ErrEcuSWC

    /// <summary>
    /// Error while obtaining PIM from EcuSWC.
    /// </summary>
    /// <remarks>                      
    /// The PIM information is used to generate the signal and algorithm code.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Check the existence of the assigned PIM-file.
    /// <br/>
    /// </remarks>                     
    public class ErrEcuSWC : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrEcuSWC()
            : base(Severity.Error)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1003;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class InfoDebug

    /// <summary>
    /// Provides info for debugging
    /// </summary>
    /// <remarks>                      
    /// This information is not intended for the user.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// In case of any problems with code generation please provide the System Log to us.
    /// <br/>
    /// </remarks>                     
    public class InfoDebug : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public InfoDebug(string message)
            : base(Severity.Info)
        {
            Initialize();

            // The debug text is passed as a single parameter without a link, so the message gives
            // nothing to navigate to.
            AddParameter(message);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1004;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class ErrNoIoHwAb

    /// <summary>
    /// No IoHwAb function is defined.
    /// </summary>
    /// <remarks>                      
    /// The selected EcuSwc does not allow the access to the IO_HW_AB functions. Therefore it is not possible to generate code for this function.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Verify that the PIM-file that is assigned to the EcuSwc contains at least one IoHwAb-function.
    /// <br/>
    /// </remarks>                     
    public class ErrNoIoHwAb : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNoIoHwAb()
            : base(Severity.Error)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1005;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class ErrRunnableNotMappedToTask

    /// <summary>
    /// The runnable can not be mapped to a task because there is no specified scheduling.
    /// </summary>
    /// <remarks>                      
    /// Creation of the XML export file for generation of the data-flow has failed because the IoHwAB-module uses a runnable without specified scheduling.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Transfer a scheduling to the signal using configuration file DapDataSched.xml.
    /// <br/>
    /// </remarks>                     
    public class ErrRunnableNotMappedToTask : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrRunnableNotMappedToTask()
            : base(Severity.Error)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1006;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class ErrNotAssignedToGroup

    /// <summary>
    /// No group specified for signal.
    /// </summary>
    /// <remarks>                      
    /// The specified signal is not assigned to a signal group.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Open the IO_HW_AB configuration editor and specify a corresponding group for all the signals.
    /// <br/>
    /// </remarks>                     
    public class ErrNotAssignedToGroup : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNotAssignedToGroup(object signal, string link)
            : base(Severity.Error)
        {
            Initialize();
            // signal.ToString() throws on a null signal, so callers must pass a non-null object;
            // the link string is passed through as given.
            AddParameter(signal.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1007;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// This overload builds both the display name and the link from the container, so callers
        /// need not compute the link themselves.
        /// </summary>
        public ErrNotAssignedToGroup( torneTec.CmnEcuConfigBaseServices.IModuleContainer signal )
            : base( Severity.Error )
        {
            Initialize();
            // GetName and GenerateMessageLink are both called on the signal, so a null container
            // fails here before the message exists.
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    }
    #endregion


    #region class ErrNoTaskRef

    /// <summary>
    /// No task defined for signal.
    /// </summary>
    /// <remarks>                      
    /// The given signal can not be mapped to a task because there is no task specified for the corresponding group.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Open the IO_HW_AB configuration editor and specify a task for the corresponding signal group.
    /// <br/>
    /// </remarks>                     
    public class ErrNoTaskRef : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNoTaskRef(object group, string linkGroup, object signal, string linkSignal)
            : base(Severity.Error)
        {
            // The group comes first and the signal second, and the message text depends on this
            // parameter order.
            Initialize();
            AddParameter(group.ToString(), linkGroup);
            AddParameter(signal.ToString(), linkSignal);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1008;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// The typed overload adds the parameters in the same order, group then signal, as the
        /// object-based constructor.
        /// </summary>
        public ErrNoTaskRef( IIoHwAbSignalGroup group, IClientServer signal )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( group.GetName(), MessageLinkHelper.GenerateMessageLink( group ) );
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    }
    #endregion


    #region class ErrSignalPortNotSet
    /// <summary>
    /// Signal is not connected to port
    /// </summary>
    /// <remarks>                      
    /// The given signal is not connected to a port of the software component.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Check structure of software component in PIM file.
    /// Check structure of software component in IO_HW_AB configuration tool
    /// </remarks>
    public class ErrSignalPortNotSet : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrSignalPortNotSet(object signal, string link)
            : base(Severity.Error)
        {
            // Passing a null signal throws in ToString, so the message cannot report a missing
            // signal object.
            Initialize();

            // The caller's link is paired with the signal name, so the displayed name and the
            // navigation target can come from different sources.
            AddParameter(signal.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1009;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrSignalPortNotSet(torneTec.CmnEcuConfigBaseServices.IModuleContainer signal )
            : base( Severity.Error )
        {
            Initialize();

            // This overload and the object-based one add the same single parameter, name plus
            // link, so the message text needs only one placeholder.
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    } 
    #endregion

    #region ErrNotSupportedPort
    /// <summary>
    /// IoHwAb signal connected to port of different type
    /// </summary>
    /// <remarks>                      
    /// The port type for a signal depends on its DAP function. Java is no longer supported for IoHwAb code generation.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Check structure of software component in PIM file.
    /// </remarks>
    public class ErrNotSupportedPort : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNotSupportedPort(object signal, string link)
            : base(Severity.Error)
        {
            Initialize();

            // The signal is the only parameter; the port type that was rejected is not part of the
            // message.
            AddParameter(signal.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1010;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNotSupportedPort( torneTec.CmnEcuConfigBaseServices.IModuleContainer signal )
            : base( Severity.Error )
        {
            Initialize();

            // Both the name and the link come from the same container, so they always refer to the
            // same signal.
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    }
    #endregion

    #region WarningSchedulFull
    /// <summary>
    /// Schedule is full
    /// </summary>            
    public class WarnSetScheduleFull : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WarnSetScheduleFull(object taskName, string link)
            : base(Severity.Warning)
        {
            // This message is a warning, not an error, so reporting a full schedule does not by
            // itself appear as a failure.
            Initialize();
            AddParameter(taskName.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1011;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// Unlike most overloads here, the task link is built from the source GUID and not from
        /// GenerateMessageLink.
        /// </summary>
        public WarnSetScheduleFull( IModuleContainer task )
            : base( Severity.Warning )
        {
            Initialize();

            // The cast to ContainerBase throws InvalidCastException when the IModuleContainer
            // passed in is not a ContainerBase.
            string taskNameLink = MessageLinkHelper.GetParameterValueLink( ( ( ContainerBase )task ).SourceGuid );
            // The link is built before the name is read, so a failed cast stops the constructor
            // before any parameter is added.
            AddParameter( task.GetName(), taskNameLink );
        }
    }
    #endregion

    #region WarnExistSwc
    /// <summary>
    /// A component is already selected for the module
    /// </summary>
    public class WarnExistSwc : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WarnExistSwc(string name)
            : base(Severity.Warning)
        {
            // The name is added without a link, so the user cannot jump to the component from this
            // message.
            Initialize();
            AddParameter(name);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1012;
            // MessageBar is used here, unlike the other messages in this file, so this warning is
            // shown in the bar and not as a popup box.
            DialogFormat = DialogFormat.MessageBar;
        }
    } 
    #endregion

    #region WarnCancelReplaceSwc
    /// <summary>
    /// The process to replace an atomic software component is canceled by the user.
    /// </summary>
    public class WarnCancelReplaceSwc : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WarnCancelReplaceSwc(string name)
            : base(Severity.Warning)
        {
            // The name is added without a link; cancelling a replacement is reported as a warning,
            // not as an error.
            Initialize();
            AddParameter(name);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1013;
            DialogFormat = DialogFormat.PopupBox;
        }
    } 
    #endregion

    #region ErrReplaceSwc
    /// <summary>
    /// Replacing the atomic software component failed
    /// </summary>
    public class ErrReplaceSwc : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrReplaceSwc(string name)
            : base(Severity.Error)
        {
            // Only the component name is reported, with no link and no exception details.
            Initialize();
            AddParameter(name);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1014;
            DialogFormat = DialogFormat.PopupBox;
        }
    } 
    #endregion

    #region class InfoSkipSignalGeneration

    /// <summary>
    /// Signal port generation is skipped.
    /// </summary>
    /// <remarks>                      
    /// Signal port generation is skipped, since the user adjusts the functions in the source code after the code generation has taken place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// If signal code generation is activated, add the necessary changes to the IoHwAb module using Activate User Sections.
    /// <br/>
    /// </remarks>                     
    public class InfoSkipSignalGeneration : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public InfoSkipSignalGeneration()
            : base(Severity.Info)
        {
            // This info message has no parameters, so its text cannot name the module or signals
            // that were skipped.
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1015;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion


    #region class WarnAgeNotSet

    /// <summary>
    /// Defining IoHwAB-warnings in message mapping was not successful.
    /// </summary>
    /// <remarks>                      
    /// While reading the IoHwAB-warnings from the Message Mapping a problem has occurred.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Transfer a scheduling to the signal using configuration file DapDataSched.xml.
    /// <br/>
    /// </remarks>                     
    public class WarnAgeNotSet : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WarnAgeNotSet(object signal, string link, double defaultAge)
            : base(Severity.Warning)
        {
            // The signal parameter comes first and the default age second, which the message text
            // depends on.
            Initialize();
            AddParameter(signal.ToString(), link);
            // The parameterless double.ToString uses the current culture, so 0.5 can appear as
            // "0,5"; WarnAgeIsZero uses the invariant culture instead.
            AddParameter(defaultAge.ToString());
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1016;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// The typed overload formats defaultAge the same way as the object-based one, with the
        /// current culture.
        /// </summary>
        public WarnAgeNotSet( IModuleContainer signal, double defaultAge )
            : base( Severity.Warning )
        {
            Initialize();
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
            // The decimal separator of this value follows the user's culture settings.
            AddParameter( defaultAge.ToString() );
        }
    }
    #endregion



    #region class ErrNotAssignedFunction

    /// <summary>
    /// Signal contains no DAP-function name
    /// </summary>
    /// <remarks>                      
    /// The selected signal contains no DAP-function name. Signal code generation is not possible. 
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Assign a DAP function to the signal.
    /// <br/>
    /// </remarks>                     
    public class ErrNotAssignedFunction : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNotAssignedFunction(object signal, string link)
            : base(Severity.Error)
        {
            Initialize();
            // The signal is the only parameter; the function name that is missing cannot be shown
            // because it does not exist.
            AddParameter(signal.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1017;
            DialogFormat = DialogFormat.PopupBox;
        }

        public ErrNotAssignedFunction( torneTec.CmnEcuConfigBaseServices.IModuleContainer signal )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    }
    #endregion

    #region class ErrTaskMapping

    /// <summary>
    /// Task assignment is wrong
    /// </summary>
    /// <remarks>                      
    /// The runnable that is registered for this task is not assigned to this task in the scheduling file (DapDataSched.xml).
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Correct the scheduling and trigger in the DapDataSched.xml.
    /// <br/>
    /// </remarks>                     
    public class ErrTaskMapping : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrTaskMapping(object taskName, string taskLink, string runnableName)
            : base(Severity.Error)
        {
            // The task gets a link, but the runnable is passed as plain text with no link.
            Initialize();
            AddParameter(taskName.ToString(), taskLink);
            AddParameter(runnableName);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1018;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// The task link comes from the source GUID, as in WarnSetScheduleFull, not from
        /// GenerateMessageLink.
        /// </summary>
        public ErrTaskMapping( IModuleContainer task, string runnableName )
            : base( Severity.Error )
        {
            Initialize();

            // This cast to ContainerBase throws when the task is some other IModuleContainer
            // implementation.
            string taskLink = MessageLinkHelper.GetParameterValueLink(( ( ContainerBase )task ).SourceGuid);
            AddParameter( task.GetName(), taskLink );
            // The runnable name is added after the task, in the same order as the object-based
            // constructor.
            AddParameter( runnableName );
        }
    }
    #endregion


    #region class ErrWrongGroupForSignal

    /// <summary>
    /// Signal belongs to wrong group
    /// </summary>
    /// <remarks>                      
    /// The specified signal is not assigned to the corresponding signal group in the scheduling file (DapDataSched.xml).
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// </remarks>
    public class ErrWrongGroupForSignal : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrWrongGroupForSignal(object signal, string linkSignal, object group, string linkGroup)
            : base(Severity.Error)
        {
            // The signal comes before the group here, the reverse of ErrNoTaskRef, so the message
            // texts must not be confused.
            Initialize();
            AddParameter(signal.ToString(), linkSignal);
            AddParameter(group.ToString(), linkGroup);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1019;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// Both overloads add the signal first and the group second.
        /// </summary>
        public ErrWrongGroupForSignal( IModuleContainer signal, IIoHwAbSignalGroup group )
            : base( Severity.Error )
        {
            Initialize();

            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
            AddParameter( group.GetName(), MessageLinkHelper.GenerateMessageLink( group ) );
        }
    }
       
    #endregion

    #region class ErrGroupForSingleCSSignal

    /// <summary>
    /// CS signal is assigned to signal group.
    /// </summary>
    /// <remarks>                      
    /// The specified signal group contains a client-server, but does not trigger a function.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Check the assignment of the signals to groups.
    /// <br/>
    /// </remarks>                     
    public class ErrGroupForSingleCSSignal : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrGroupForSingleCSSignal(object group, string link)
            : base(Severity.Error)
        {
            // Only the group is reported; the client-server signal inside it is not named.
            Initialize();
            AddParameter(group.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1020;
            DialogFormat = DialogFormat.PopupBox;
        }

        public ErrGroupForSingleCSSignal( IIoHwAbSignalGroup group )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( group.GetName(), MessageLinkHelper.GenerateMessageLink( group ) );
        }
    }
    #endregion

    #region class ErrGroupInMultipleFunctions

    /// <summary>
    /// A signal group is assigned to multiple IoHwAB functions ...
    /// </summary>
    /// <remarks>                      
    /// A maximum of one function can be assigned to a signal group.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Correct the scheduling and trigger in the configuration file.
    /// <br/>
    /// </remarks>                     
    public class ErrGroupInMultipleFunctions : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrGroupInMultipleFunctions(object group, string link)
            : base(Severity.Error)
        {
            // Only the group is reported; the functions it is assigned to are not listed.
            Initialize();
            AddParameter(group.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1021;
            DialogFormat = DialogFormat.PopupBox;
        }

        public ErrGroupInMultipleFunctions( IIoHwAbSignalGroup group )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( group.GetName(), MessageLinkHelper.GenerateMessageLink( group ) );
        }
    }
    #endregion

    #region class ErrPlatformtypeNotFound

    /// <summary>
    /// No platform type could be found for the basetype ... of the signal ...
    /// </summary>
    /// <remarks>                      
    /// In the IO_HW_AB configuration editor, the platform type of a signal is determined in conjunction with the basetype which is derived from the PIM file. This combination does not exist in the platform (BASTP.CFX).
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Check the matching basetype and the PIM-file as well as the corresponding Platform-Type.
    /// <br/>
    /// </remarks>                     
    public class ErrPlatformtypeNotFound : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrPlatformtypeNotFound(string baseTypeName, string signalName)
            : base(Severity.Error)
        {
            // Neither name has a link, and the basetype comes first, then the signal.
            Initialize();
            AddParameter(baseTypeName);
            AddParameter(signalName);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1022;
            DialogFormat = DialogFormat.PopupBox;
        }

    }
    #endregion

    #region class ErrSampleTimeGreaterThanAge

    /// <summary>
    /// The sample time of a DAP-function is greater than the age values that are set.
    /// </summary>       
    public class ErrSampleTimeGreaterThanAge : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrSampleTimeGreaterThanAge(object function, string linkFunction, object signal, string linkSignal)
            : base( Severity.Error )
        {
            // The function comes before the signal, matching the typed overload.
            Initialize();
            AddParameter(function.ToString(), linkFunction);
            AddParameter(signal.ToString(), linkSignal);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1023;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// Both parameters are linked through GenerateMessageLink, so both can be navigated from
        /// the message.
        /// </summary>
        public ErrSampleTimeGreaterThanAge( IIoHwAbSampleFunction function, IModuleContainer signal )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( function.GetName(), MessageLinkHelper.GenerateMessageLink( function ) );
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    }
    #endregion


    #region class ExcPortConnection

    /// <summary>
    /// Unexpected exception occurred while checking port connections.
    /// </summary>       
    public class ExcPortConnection : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExcPortConnection()
            : base(Severity.Exception)
        {
            // This message uses Severity.Exception and has no parameters, so the exception itself
            // is not carried in the message.
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1024;
            DialogFormat = DialogFormat.PopupBox;
        }
    }
    #endregion


    #region class WarnAgeIsZero

    /// <summary>
    /// This warning is to notify the customer that a wrong age value in a task crosses the sample time of a signal
    /// </summary>
    public class WarnAgeIsZero : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WarnAgeIsZero(object signal, string linkSignal,double sampleTime, object function, string linkFunction)
            : base(Severity.Warning)
        {
            // The parameter order is signal, sample time, then function, the same in both
            // overloads.
            Initialize();
            AddParameter(signal.ToString(), linkSignal);
            // This overload formats the sample time with the current culture, unlike the typed
            // overload, so the same value can read differently.
            AddParameter(sampleTime.ToString());
            AddParameter(function.ToString(), linkFunction);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1025;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// The typed overload takes an ISenderReceiver, not the general IModuleContainer that the
        /// other signal overloads use.
        /// </summary>
        public WarnAgeIsZero( ISenderReceiver signal, double sampleTime, IIoHwAbSampleFunction function )
            : base( Severity.Warning )
        {
            Initialize();
            // MessageLinkHelper is written out in full here, although it is the same type used
            // unqualified elsewhere in the file.
            AddParameter( signal.GetName(), torneTec.SystemDesk.Libraries.BSWPluginBase.MessageLinkHelper.GenerateMessageLink( signal ) );
            // The invariant culture always gives a period as decimal separator, for example 0.01,
            // whatever the user's settings.
            AddParameter( sampleTime.ToString( CultureInfo.InvariantCulture ) );
            AddParameter( function.GetName(), torneTec.SystemDesk.Libraries.BSWPluginBase.MessageLinkHelper.GenerateMessageLink( function ) );
        }
    }
    #endregion

    #region class ErrNoRTE

    /// <summary>
    /// This error occurs if the user tries to use software components while there is no RTE module inserted.
    /// </summary>       
    public class ErrNoRTE : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNoRTE()
            : base(Severity.Error)
        {
            // No parameters are added, so the message cannot name the configuration that lacks the
            // RTE module.
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1026;
            DialogFormat = DialogFormat.PopupBox;
        }
    }
    #endregion

    #region class ErrNoOS

    /// <summary>
    /// This error occurs if the user uses software components while there is no OS module inserted.
    /// </summary>       
    public class ErrNoOS : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNoOS()
            : base(Severity.Error)
        {
            // No parameters are added, so the message cannot name the configuration that lacks the
            // OS module.
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1027;
            DialogFormat = DialogFormat.PopupBox;
        }
    }
    #endregion

    #region class ErrAtomicSwcDoesNotExist

    /// <summary>
    /// Component does not exist
    /// </summary>
    /// <remarks>                      
    /// The automation model and the PIM-file do not match. No configuration editor can be opened.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Select the right PIM-file or AUTOSAR SystemDesk file for the module.
    /// <br/>
    /// </remarks>                     
    public class ErrAtomicSwcDoesNotExist : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrAtomicSwcDoesNotExist(object moduleConfig)
            : base(Severity.Error)
        {
            Initialize();
            // The object-based overload adds no link unless the caller's ToString text is enough
            // to identify the module.
            AddParameter(moduleConfig.ToString());
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1028;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrAtomicSwcDoesNotExist( IModuleConfiguration moduleConfig )
            : base( Severity.Error )
        {
            // The link is encoded as an "entity" link to the underlying automation entity, not
            // built by MessageLinkHelper.
            Initialize();
            // The cast to IAutomationBaseInternal throws when the configuration object does not
            // implement that interface.
            string link = MessageForwarder.EncodeParameterLinkInfo( "entity", ( ( IAutomationBaseInternal )moduleConfig ).Entity );
            AddParameter( moduleConfig.Name, link );
        }
    }
    #endregion

    #region class ErrMissingRunnableForSampleFunction

    /// <summary>
    /// A runnable is missing for the sample function.
    /// </summary>
    /// <remarks>                      
    /// There is no matching runnable/ triggerpoint definition in the PIM description (or the AUTOSAR SystemDesk file) for the sample function.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// The assignment of the DAP function is wrong. Correct the assignment.
    /// <br/>
    /// </remarks>                     
    public class ErrMissingRunnableForSampleFunction : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrMissingRunnableForSampleFunction(object sampleFunction, string linkToSampleFunction, object atomicSwc, string linkToAswc)
            : base(Severity.Error)
        {
            // The sample function comes first and the component second, the same in both
            // overloads.
            Initialize();
            AddParameter(sampleFunction.ToString(), linkToSampleFunction);
            AddParameter(atomicSwc.ToString(), linkToAswc);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1029;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// The two parameters are linked in different ways: the sample function through
        /// MessageLinkHelper, the component through an "entity" link.
        /// </summary>
        public ErrMissingRunnableForSampleFunction( IIoHwAbSampleFunction sampleFunction, IAtomicSoftwareComponentValue atomicSwc )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( sampleFunction.GetName(), MessageLinkHelper.GenerateMessageLink( sampleFunction ) );
            // The cast to IAutomationBaseInternal throws when the component value does not
            // implement that interface.
            string link = MessageForwarder.EncodeParameterLinkInfo( "entity", ( ( IAutomationBaseInternal )atomicSwc ).Entity );
            AddParameter( atomicSwc.Name, link );
        }
    }
    #endregion

    #region class ErrCodeGeneration

    /// <summary>
    /// The alogorithm/signal generation is not possible because of architecture-limitations.
    /// </summary>
    public class ErrCodeGeneration : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrCodeGeneration(string message)
            : base(Severity.Error)
        {
            Initialize();
            // The caller's text is the whole detail of this message and gets no link.
            AddParameter(message);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1030;
            DialogFormat = DialogFormat.PopupBox;
        }
    }
    #endregion


    #region class ErrEmptyFunctionName

    /// <summary>
    /// There is at least one empty IO_HW_AB function name.
    /// </summary>
    /// <remarks>                      
    /// All areas in the <i>Assign Signal Groups to Runnables/Tasks</i> field need to be filled in.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Fill in all empty IO_HW_AB function areas.
    /// <br/>
    /// </remarks>                     
    public class ErrEmptyFunctionName : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrEmptyFunctionName(object item, string itemLink)
            : base(Severity.Error)
        {
            // The item can be a group or a signal, and only its ToString text and the caller's
            // link are shown.
            Initialize();
            AddParameter(item.ToString(), itemLink);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1031;
            DialogFormat = DialogFormat.PopupBox;
        }

        /// <summary>
        /// There are separate overloads for IDapGroup and IDapSignal; a value that implements both
        /// is ambiguous at compile time unless it is cast.
        /// </summary>
        public ErrEmptyFunctionName( IDapGroup item )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( item.GetName(), MessageLinkHelper.GenerateMessageLink( item ) );
        }

        /// <summary>
        /// This overload adds the same single parameter as the group overload, so the message text
        /// stays the same for groups and signals.
        /// </summary>
        public ErrEmptyFunctionName( IDapSignal item )
            : base( Severity.Error )
        {
            Initialize();
            AddParameter( item.GetName(), MessageLinkHelper.GenerateMessageLink( item ) );
        }
    }
    #endregion

    #region class ErrLibraryLinkOnSwc

    /// <summary>
    /// Component has library symbol link.
    /// </summary>
    /// <remarks>                      
    /// An AtomicSWC created for an AUTOSAR Basestubs library must not be used in an IoHwAB configuration.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Remove your AtomicSWC from the IoHwAB configuration.
    /// <br/>
    /// </remarks>                     
    public class ErrLibraryLinkOnSwc : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrLibraryLinkOnSwc(object atomicSwc, string link)
            : base(Severity.Error)
        {
            // The caller's link is used as given for the component.
            Initialize();
            AddParameter(atomicSwc.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1032;
            DialogFormat = DialogFormat.PopupBox;
        }

        public ErrLibraryLinkOnSwc( IAtomicSoftwareComponentValue atomicSwc )
            : base( Severity.Error )
        {
            Initialize();
            // The link is an "entity" link built from the automation entity, as in
            // ErrMissingRunnableForSampleFunction.
            string link = MessageForwarder.EncodeParameterLinkInfo( "entity", ( ( IAutomationBaseInternal )atomicSwc ).Entity );
            AddParameter( atomicSwc.Name, link );
        }

    }
    #endregion


    #region class ErrSystemNotSynchronous

    /// <summary>
    /// System is not synchronous.
    /// </summary>
    /// <remarks>                          
    /// The data-flow synchronization is only working with Synchronous AtomicSoftwareComponent Instances  
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Please do not use unsynchronous systems in the Data-Flow Engine. 
    /// <br/>
    /// </remarks>                     
    public class ErrSystemNotSynchronous : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrSystemNotSynchronous()
            : base(Severity.Error)
        {
            // No parameters are added, so the message cannot name the system that is not
            // synchronous.
            Initialize();
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary> 
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1033;
            DialogFormat = DialogFormat.PopupBox;
        }
    }
    #endregion

    #region class ErrNoPortForSignal

    /// <summary>
    /// There is no port defined for this signal.
    /// </summary>
    /// <remarks>                          
    /// There is no port defined in PIM or it is not connected in the Components Template.
    /// <br/><br/>
    /// 
    /// System response:
    /// <br/>
    /// No code generation will take place.
    /// <br/><br/>
    /// 
    /// User response:
    /// <br/>
    /// Check PIM or Components Template.
    /// <br/>
    /// </remarks>                     
    public class ErrNoPortForSignal : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrNoPortForSignal(object signal, string link)
            : base(Severity.Error)
        {
            Initialize();

            // Only the signal is reported; the message does not say whether the port is missing or
            // just not connected.
            AddParameter(signal.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1034;
            DialogFormat = DialogFormat.PopupBox;
        }

        public ErrNoPortForSignal( torneTec.CmnEcuConfigBaseServices.IModuleContainer signal )
            : base( Severity.Error )
        {
            Initialize();

            // The name and the link both come from the same container.
            AddParameter( signal.GetName(), MessageLinkHelper.GenerateMessageLink( signal ) );
        }
    } 
    #endregion

    #region  InfoFileStorage

    /// <summary>
    /// Stores generated file to the selected directory.
    /// </summary>
    /// <remarks>                          
    /// Stores generated file to the selected directory.<br/><br/>
    /// User response: <br/>
    /// Check settings.
    /// </remarks>   
    public class InfoFileStorage : RawMessage
    {
        /// <summary>
        /// The caller gives both the text and the link, so they can point to different places.
        /// </summary>
        public InfoFileStorage(object directory, string dirLink)
            : base(Severity.Info)
        {
            Initialize();

            AddParameter(directory.ToString(), dirLink);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1035;
            DialogFormat = DialogFormat.PopupBox;
        }

        public InfoFileStorage( string directory )
            : base( Severity.Info )
        {
            Initialize();

            // A "url" link is built straight from the directory path, so the displayed text and
            // the target are always the same string.
            string link = MessageForwarder.EncodeParameterLinkInfo( "url", directory );
            // The path is used unchanged for both the text and the link.
            AddParameter( directory, link );
        }

    } 
    #endregion

    #region ErrReferencesNotResolved
    /// <summary>
    /// References are not resolved.
    /// </summary>
    public class ErrReferencesNotResolved : RawMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrReferencesNotResolved(object module, string link)
            : base(Severity.Error)
        {
            Initialize();
            AddParameter(module.ToString(), link);
        }

        /// <summary>
        /// Sets the general information for the message instance
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "IoHwAbPlugin";
            MainModuleNumber = 103;
            SubModuleNumber = 170;
            MessageCode = 1036;
            // DialogFormat.Popup is used here, not PopupBox as in the other messages.
            DialogFormat = DialogFormat.Popup;
        }

        public ErrReferencesNotResolved( IModule module )
            : base( Severity.Error )
        {
            Initialize();

            // The module name comes from ToString and not from GetName, unlike the other typed
            // overloads.
            AddParameter( module.ToString(), MessageLinkHelper.GenerateMessageLink( module ) );
        }
    }
    #endregion
}
