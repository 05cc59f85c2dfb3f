/*
 * Gathers what the IoHwAb templates read: the module, its software component and type, ECU,
 * system, scalings, and per-signal and per-group attributes.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template {
  public struct IoHwTokens {
    public IIoHwAb IoHwAb {
      get;
      set;
    }

    public IModuleConfiguration ModuleConfig {
      get;
      set;
    }

    public IAtomicSoftwareComponentValue AtomicSwc {
      get;
      set;
    }

    public IAtomicSoftwareComponentType AtomicSwcType {
      get;
      set;
    }

    /// <summary>
    /// Uses the type name only if AtomicSwcType is set and AtomicSwc is linked, else the instance
    /// name, so an unlinked Ctrl gives Rte_Ctrl.h; AtomicSwc is read in both cases.
    /// </summary>
    public string RteHeaderFileName =>
      "Rte_" + (AtomicSwcType != null && AtomicSwc.LibraryLinkState == LibraryLinkState.Linked
          ? AtomicSwcType.Name : AtomicSwc.Name) + ".h";

    public IApplication Application {
      get;
      set;
    }

    public IEcuConfiguration EcuConfig {
      get;
      set;
    }

    public IEcuInstanceValue Ecu {
      get;
      set;
    }

    public IArSystem System {
      get;
      set;
    }

    /// <summary>
    /// Builds a new list on each call, sender/receiver signals before client/server ones, so edits
    /// to it do not change IoHwAb.
    /// </summary>
    public List<IModuleContainer> AllSignals {
      get {
        var signals = new List<IModuleContainer>();
        signals.AddRange(IoHwAb.IoHwAbSignal.SenderReceiver);
        signals.AddRange(IoHwAb.IoHwAbSignal.ClientServer);
        return signals;
      }
    }

    public List<IoHwScalingAttributes> Scalings {
      get;
      set;
    }

    public Dictionary<IModuleContainer, IoHwSignalAttributes> SignalMapping {
      get;
      set;
    }

    public Dictionary<IIoHwAbSignalGroup, IoHwGroupAttributes> Groups {
      get;
      set;
    }

    /// <summary>
    /// True when any signal mapping or any group needs a counter; Groups is only read if no mapping
    /// does.
    /// </summary>
    public bool InitNeeded {
      get {
        var initNeeded = false;

        if (SignalMapping.Values.Any(mapping => mapping.NeedsCounter)) {
          initNeeded = true;
        }
        else {
          if (Groups.Values.Any(grp => grp.NeedsCounter)) {
            initNeeded = true;
          }
        }
        return initNeeded;
      }
    }
  }
}
