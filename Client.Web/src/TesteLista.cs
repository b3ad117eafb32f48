#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TesteLista .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TesteLista_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TesteLista : ComplexType {
    
    private double __Valor;
    
    /// <summary>
    /// Operador is streamed as an ANSI string, unlike the wide strings elsewhere. Characters
    /// outside the ANSI code page may not round-trip.
    /// </summary>
    private string __Operador;
    
    /// <summary>
    /// Value of property Valor.
    /// </summary>
    public virtual double Valor {
      get {
        return this.__Valor;
      }
      set {
        this.__Valor = value;
      }
    }
    /// <summary>
    /// Value of property Operador.
    /// </summary>
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Operador {
      get {
        return this.__Operador;
      }
      set {
        this.__Operador = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Strict order follows declaration order (Valor, Operador). Otherwise fields go in
        // alphabetical order (Operador, Valor). Each branch must mirror the matching branch of
        // WriteComplex, or values land in the wrong members.
        if (aSerializer.RecordStrictOrder) {
            this.Valor = aSerializer.ReadDouble("Valor");
            this.Operador = aSerializer.ReadAnsiString("Operador");
        }
        else {
            this.Operador = aSerializer.ReadAnsiString("Operador");
            this.Valor = aSerializer.ReadDouble("Valor");
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // The write order must stay in step with ReadComplex in both branches. A new field goes at
        // its declaration position here and at its alphabetical position below.
        if (aSerializer.RecordStrictOrder) {
            aSerializer.WriteDouble("Valor", this.Valor);
            aSerializer.WriteAnsiString("Operador", this.Operador);
        }
        else {
            aSerializer.WriteAnsiString("Operador", this.Operador);
            aSerializer.WriteDouble("Valor", this.Valor);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TesteLista Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TesteLista_Activator : TypeActivator {
    /// <summary>Constructor</summary>
    public TesteLista_Activator() {
    }
    
    /// <summary>Create a new instance of the TesteLista remotable type</summary>
    public override object CreateInstance() {
      return new TesteLista();
    }
  }
}
#pragma warning restore 1591
