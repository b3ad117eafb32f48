#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TGBound .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TGBound_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TGBound : ComplexType {
    
    /// <summary>
    /// Each corner is a full TGLatLng. A bound therefore carries datahora, html, velocidade and
    /// codigo for both corners, not just coordinates.
    /// </summary>
    private TGLatLng __NorthEast;
    
    private TGLatLng __SouthWest;
    
    /// <summary>
    /// Value of property NorthEast.
    /// </summary>
    public virtual TGLatLng NorthEast {
      // Nothing here checks that NorthEast lies north-east of SouthWest. The setters accept any
      // value, including null.
      get {
        return this.__NorthEast;
      }
      set {
        this.__NorthEast = value;
      }
    }
    /// <summary>
    /// Value of property SouthWest.
    /// </summary>
    public virtual TGLatLng SouthWest {
      get {
        return this.__SouthWest;
      }
      set {
        this.__SouthWest = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Declaration order and alphabetical order are the same (NorthEast, SouthWest), so both
        // branches read the same sequence. Adding a field can split them.
        if (aSerializer.RecordStrictOrder) {
            this.NorthEast = ((TGLatLng)(aSerializer.Read("NorthEast", typeof(TGLatLng), StreamingFormat.Default)));
            this.SouthWest = ((TGLatLng)(aSerializer.Read("SouthWest", typeof(TGLatLng), StreamingFormat.Default)));
        }
        else {
            this.NorthEast = ((TGLatLng)(aSerializer.Read("NorthEast", typeof(TGLatLng), StreamingFormat.Default)));
            this.SouthWest = ((TGLatLng)(aSerializer.Read("SouthWest", typeof(TGLatLng), StreamingFormat.Default)));
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // The write sequence must match ReadComplex; both corners use the nested TGLatLng layout.
        if (aSerializer.RecordStrictOrder) {
            aSerializer.Write("NorthEast", this.NorthEast, typeof(TGLatLng), StreamingFormat.Default);
            aSerializer.Write("SouthWest", this.SouthWest, typeof(TGLatLng), StreamingFormat.Default);
        }
        else {
            aSerializer.Write("NorthEast", this.NorthEast, typeof(TGLatLng), StreamingFormat.Default);
            aSerializer.Write("SouthWest", this.SouthWest, typeof(TGLatLng), StreamingFormat.Default);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TGBound Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGBound_Activator : TypeActivator {
    /// <summary>Constructor</summary>
    public TGBound_Activator() {
    }
    
    /// <summary>Create a new instance of the TGBound remotable type</summary>
    public override object CreateInstance() {
      return new TGBound();
    }
  }
}
#pragma warning restore 1591
