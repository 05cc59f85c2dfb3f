/*
 * Describes one factor-and-offset scaling between a physical and an internal type, with its
 * direction.
 */
using System;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template {
  public struct IoHwScalingAttributes {
    public enum ScalingEnum { InToPhy, PhyToIn };

    public string PhyType {
      get;
      set;
    }

    public string InType {
      get;
      set;
    }

    public double Factor {
      get;
      set;
    }

    public double Offset {
      get;
      set;
    }

    public int AuxVar {
      get;
      set;
    }

    /// <summary>
    /// Factor 1.0 with Offset 0.0 gives false; a default struct has Factor 0.0, so it reports true.
    /// </summary>
    public bool IsUsed => Math.Abs(Factor - 1.0) >= double.Epsilon || Math.Abs(Offset) >= double.Epsilon;

    public ScalingEnum Direction {
      get;
      set;
    }
  }
}
