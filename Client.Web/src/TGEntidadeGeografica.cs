#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TGEntidadeGeografica .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TGEntidadeGeografica_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TGEntidadeGeografica : ComplexType {
    
    /// <summary>
    /// This is the base of TGSetor, whose non-strict branches repeat these five fields by name. Any
    /// field added, renamed or removed here must also be changed there.
    /// </summary>
    private int __Codigo;
    
    /// <summary>
    /// Descricao, Apelido and Tipo are all streamed as wide strings.
    /// </summary>
    private string __Descricao;
    
    private string __Apelido;
    
    private string __Tipo;
    
    private int __CodigoTipo;
    
    /// <summary>
    /// Value of property Codigo.
    /// </summary>
    public virtual int Codigo {
      get {
        return this.__Codigo;
      }
      set {
        this.__Codigo = value;
      }
    }
    /// <summary>
    /// Value of property Descricao.
    /// </summary>
    [StreamAs(StreamingFormat.WideString)]
    public virtual string Descricao {
      get {
        return this.__Descricao;
      }
      set {
        this.__Descricao = value;
      }
    }
    /// <summary>
    /// Value of property Apelido.
    /// </summary>
    [StreamAs(StreamingFormat.WideString)]
    public virtual string Apelido {
      get {
        return this.__Apelido;
      }
      set {
        this.__Apelido = value;
      }
    }
    /// <summary>
    /// Value of property Tipo.
    /// </summary>
    [StreamAs(StreamingFormat.WideString)]
    public virtual string Tipo {
      get {
        return this.__Tipo;
      }
      set {
        this.__Tipo = value;
      }
    }
    /// <summary>
    /// Value of property CodigoTipo.
    /// </summary>
    public virtual int CodigoTipo {
      get {
        return this.__CodigoTipo;
      }
      set {
        this.__CodigoTipo = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Strict order follows declaration: Codigo, Descricao, Apelido, Tipo, CodigoTipo.
        // Non-strict order is alphabetical: Apelido, Codigo, CodigoTipo, Descricao, Tipo. A reader
        // and writer using different branches would swap values between same-typed fields without
        // any error.
        if (aSerializer.RecordStrictOrder) {
            this.Codigo = aSerializer.ReadInt32("Codigo");
            this.Descricao = aSerializer.ReadWideString("Descricao");
            this.Apelido = aSerializer.ReadWideString("Apelido");
            this.Tipo = aSerializer.ReadWideString("Tipo");
            this.CodigoTipo = aSerializer.ReadInt32("CodigoTipo");
        }
        else {
            this.Apelido = aSerializer.ReadWideString("Apelido");
            this.Codigo = aSerializer.ReadInt32("Codigo");
            this.CodigoTipo = aSerializer.ReadInt32("CodigoTipo");
            this.Descricao = aSerializer.ReadWideString("Descricao");
            this.Tipo = aSerializer.ReadWideString("Tipo");
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // This must match ReadComplex branch for branch. Codigo and CodigoTipo are both Int32, so
        // a misplaced one would silently exchange their values.
        if (aSerializer.RecordStrictOrder) {
            aSerializer.WriteInt32("Codigo", this.Codigo);
            aSerializer.WriteWideString("Descricao", this.Descricao);
            aSerializer.WriteWideString("Apelido", this.Apelido);
            aSerializer.WriteWideString("Tipo", this.Tipo);
            aSerializer.WriteInt32("CodigoTipo", this.CodigoTipo);
        }
        else {
            aSerializer.WriteWideString("Apelido", this.Apelido);
            aSerializer.WriteInt32("Codigo", this.Codigo);
            aSerializer.WriteInt32("CodigoTipo", this.CodigoTipo);
            aSerializer.WriteWideString("Descricao", this.Descricao);
            aSerializer.WriteWideString("Tipo", this.Tipo);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TGEntidadeGeografica Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGEntidadeGeografica_Activator : TypeActivator {
    /// <summary>Constructor</summary>
    public TGEntidadeGeografica_Activator() {
    }
    
    /// <summary>Create a new instance of the TGEntidadeGeografica remotable type</summary>
    public override object CreateInstance() {
      return new TGEntidadeGeografica();
    }
  }
}
#pragma warning restore 1591
