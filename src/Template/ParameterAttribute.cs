namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Template {
  /// <summary>
  /// One argument of a generated server function. Reference makes it a pointer, and Const is
  /// written only together with Reference.
  /// </summary>
  public class ParameterAttribute {
    public string Type {
      get;
      set;
    }

    public string Name {
      get;
      set;
    }

    public string Description {
      get;
      set;
    }

    public bool Reference {
      get;
      set;
    }

    public bool Const {
      get;
      set;
    }
  }
}
