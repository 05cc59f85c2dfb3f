/*
 * Bundles what a template needs for one IoHwAb signal group: main function, member signals,
 * optional counter, entry and exit functions.
 */
using System.Collections.Generic;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template {
  public struct IoHwGroupAttributes {
    public string MainFunctionName {
      get;
      set;
    }

    public List<IModuleContainer> Signals {
      get;
      set;
    }

    public bool NeedsCounter => !string.IsNullOrEmpty(Counter);

    public string Counter {
      get;
      set;
    }

    public string CounterType {
      get;
      set;
    }

    public int CounterInitValue {
      get;
      set;
    }

    public bool UsesAccessPoints {
      get;
      set;
    }

    public string EntryFunction {
      get;
      set;
    }

    public string ExitFunction {
      get;
      set;
    }

    /// <summary>
    /// True only if every signal is an IClientServer with Age exactly 0.0; any other signal makes
    /// it false, an empty list gives true, and a null Signals throws.
    /// </summary>
    public bool OnlyContainsDirectAccessCs {
      get {
        var onlyDa = true;
        foreach (var signal in Signals) {
          var cs = signal as IClientServer;
          onlyDa &= cs != null && cs.Age == 0.0;
        }
        return onlyDa;
      }
    }
  }
}
