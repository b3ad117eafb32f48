#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TGSetor .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TGSetor_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TGSetor : TGEntidadeGeografica {
    
    /// <summary>
    /// Areas and Rota are nested remotable values streamed with their own layouts after, or among,
    /// the inherited fields.
    /// </summary>
    private TGPoligono[] __Areas;
    
    private TGRota __Rota;
    
    /// <summary>
    /// Value of property Areas.
    /// </summary>
    public virtual TGPoligono[] Areas {
      get {
        return this.__Areas;
      }
      set {
        this.__Areas = value;
      }
    }
    /// <summary>
    /// Value of property Rota.
    /// </summary>
    public virtual TGRota Rota {
      get {
        return this.__Rota;
      }
      set {
        this.__Rota = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Strict order reads the base fields through base.ReadComplex first, then Areas and Rota.
        if (aSerializer.RecordStrictOrder) {
            base.ReadComplex(aSerializer);
            this.Areas = ((TGPoligono[])(aSerializer.Read("Areas", typeof(TGPoligono[]), StreamingFormat.Default)));
            this.Rota = ((TGRota)(aSerializer.Read("Rota", typeof(TGRota), StreamingFormat.Default)));
        }
        else {
            // Non-strict order merges inherited and own fields into one alphabetical list:
            // Apelido, Areas, Codigo, CodigoTipo, Descricao, Rota, Tipo. That is why the base
            // method is not called here.
            this.Apelido = aSerializer.ReadWideString("Apelido");
            this.Areas = ((TGPoligono[])(aSerializer.Read("Areas", typeof(TGPoligono[]), StreamingFormat.Default)));
            this.Codigo = aSerializer.ReadInt32("Codigo");
            this.CodigoTipo = aSerializer.ReadInt32("CodigoTipo");
            this.Descricao = aSerializer.ReadWideString("Descricao");
            this.Rota = ((TGRota)(aSerializer.Read("Rota", typeof(TGRota), StreamingFormat.Default)));
            this.Tipo = aSerializer.ReadWideString("Tipo");
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // This mirrors ReadComplex. In the non-strict branch, a field added to
        // TGEntidadeGeografica must be inserted here at its alphabetical place.
        if (aSerializer.RecordStrictOrder) {
            base.WriteComplex(aSerializer);
            aSerializer.Write("Areas", this.Areas, typeof(TGPoligono[]), StreamingFormat.Default);
            aSerializer.Write("Rota", this.Rota, typeof(TGRota), StreamingFormat.Default);
        }
        else {
            aSerializer.WriteWideString("Apelido", this.Apelido);
            aSerializer.Write("Areas", this.Areas, typeof(TGPoligono[]), StreamingFormat.Default);
            aSerializer.WriteInt32("Codigo", this.Codigo);
            aSerializer.WriteInt32("CodigoTipo", this.CodigoTipo);
            aSerializer.WriteWideString("Descricao", this.Descricao);
            aSerializer.Write("Rota", this.Rota, typeof(TGRota), StreamingFormat.Default);
            aSerializer.WriteWideString("Tipo", this.Tipo);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TGSetor Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGSetor_Activator : TGEntidadeGeografica_Activator {
    /// <summary>Constructor</summary>
    public TGSetor_Activator() {
    }
    
    /// <summary>Create a new instance of the TGSetor remotable type</summary>
    public override object CreateInstance() {
      // This overrides the inherited activator's CreateInstance so that a TGSetor is built, not a
      // TGEntidadeGeografica.
      return new TGSetor();
    }
  }
}
#pragma warning restore 1591
