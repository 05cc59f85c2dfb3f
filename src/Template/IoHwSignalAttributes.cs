/*
 * Holds the per-signal values for code templates: optional variable and counter, scaling, the
 * port, data element or operation it maps to, its accessor function, group, port kind and
 * direction.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.Components.AutomationFacade;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template {
  public struct IoHwSignalAttributes {
    public enum SignalPortTypeEnum {
      Dio,
      Scalexio
    }

    /// <summary>
    /// A null or empty Variable means no variable is needed; NeedsCounter below applies the same
    /// rule to Counter.
    /// </summary>
    public bool NeedsVariable => !string.IsNullOrEmpty(Variable);

    public bool NeedsCounter => !string.IsNullOrEmpty(Counter);

    public string Signal {
      get;
      set;
    }

    public string Variable {
      get;
      set;
    }

    public string VariableType {
      get;
      set;
    }

    public int ArrayElements {
      get;
      set;
    }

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

    public string CounterpartType {
      get;
      set;
    }

    /// <summary>
    /// IoHwScalingAttributes is a struct, so this getter returns a copy; changing one of its fields
    /// means assigning a whole new value here.
    /// </summary>
    public IoHwScalingAttributes Scaling {
      get;
      set;
    }

    public string Port {
      get;
      set;
    }

    public string DataElement {
      get;
      set;
    }

    public string Operation {
      get;
      set;
    }

    public IEnumerable<ParameterAttribute> Arguments {
      get;
      set;
    }

    public string AccessorFunction {
      get;
      set;
    }

    public IIoHwAbSignalGroup Group {
      get;
      set;
    }

    public SignalPortTypeEnum SignalPortType {
      get;
      set;
    }

    public EnumDirection Direction {
      get;
      set;
    }

    public bool GenerateTaskFunc {
      get;
      set;
    }
  }
}
