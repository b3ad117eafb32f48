#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type CalculaListaResult .
  /// </summary>
  [Remotable(ActivatorClass=typeof(CalculaListaResult_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class CalculaListaResult : ComplexType {
    
    private double __Calculo;
    
    private bool __UmBoolean;
    
    /// <summary>
    /// Value of property Calculo.
    /// </summary>
    public virtual double Calculo {
      get {
        return this.__Calculo;
      }
      set {
        this.__Calculo = value;
      }
    }
    /// <summary>
    /// Value of property UmBoolean.
    /// </summary>
    public virtual bool UmBoolean {
      get {
        return this.__UmBoolean;
      }
      set {
        this.__UmBoolean = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Both branches are the same because the declaration order (Calculo, UmBoolean) is already
        // alphabetical. A new field still has to go into each branch at its own position, and then
        // the two orders can differ.
        if (aSerializer.RecordStrictOrder) {
            this.Calculo = aSerializer.ReadDouble("Calculo");
            this.UmBoolean = aSerializer.ReadBoolean("UmBoolean");
        }
        else {
            this.Calculo = aSerializer.ReadDouble("Calculo");
            this.UmBoolean = aSerializer.ReadBoolean("UmBoolean");
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // The write sequence must match ReadComplex branch for branch. A reader using a different
        // sequence would assign the double and the boolean to the wrong fields.
        if (aSerializer.RecordStrictOrder) {
            aSerializer.WriteDouble("Calculo", this.Calculo);
            aSerializer.WriteBoolean("UmBoolean", this.UmBoolean);
        }
        else {
            aSerializer.WriteDouble("Calculo", this.Calculo);
            aSerializer.WriteBoolean("UmBoolean", this.UmBoolean);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the CalculaListaResult Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class CalculaListaResult_Activator : TypeActivator {
    /// <summary>Constructor</summary>
    public CalculaListaResult_Activator() {
    }
    
    /// <summary>Create a new instance of the CalculaListaResult remotable type</summary>
    public override object CreateInstance() {
      return new CalculaListaResult();
    }
  }
}
#pragma warning restore 1591
