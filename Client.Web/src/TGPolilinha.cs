#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TGPolilinha .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TGPolilinha_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TGPolilinha : ComplexType {
    
    /// <summary>
    /// This is the base of TGPoligono, which lists these six fields by name in its non-strict
    /// branches. Adding, renaming or reordering a field here needs the same change there.
    /// </summary>
    private int __Id;
    
    private string __Descricao;
    
    /// <summary>
    /// Vertices are kept in array order. Each one is a full TGLatLng, so every vertex also carries
    /// datahora, html, velocidade and codigo.
    /// </summary>
    private TGLatLng[] __path;
    
    private string __Options;
    
    private string __Cor;
    
    /// <summary>
    /// Bounds is stored next to path and is not computed from it; setting path leaves Bounds
    /// unchanged.
    /// </summary>
    private TGBound __Bounds;
    
    /// <summary>
    /// Value of property Id.
    /// </summary>
    public virtual int Id {
      get {
        return this.__Id;
      }
      set {
        this.__Id = value;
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
    /// Value of property path.
    /// </summary>
    public virtual TGLatLng[] path {
      get {
        return this.__path;
      }
      set {
        this.__path = value;
      }
    }
    /// <summary>
    /// Value of property Options.
    /// </summary>
    [StreamAs(StreamingFormat.WideString)]
    public virtual string Options {
      get {
        return this.__Options;
      }
      set {
        this.__Options = value;
      }
    }
    /// <summary>
    /// Value of property Cor.
    /// </summary>
    [StreamAs(StreamingFormat.WideString)]
    public virtual string Cor {
      get {
        return this.__Cor;
      }
      set {
        this.__Cor = value;
      }
    }
    /// <summary>
    /// Value of property Bounds.
    /// </summary>
    public virtual TGBound Bounds {
      get {
        return this.__Bounds;
      }
      set {
        this.__Bounds = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Strict order is Id, Descricao, path, Options, Cor, Bounds. Non-strict order is
        // alphabetical ignoring case: Bounds, Cor, Descricao, Id, Options, path. Both branches
        // must match WriteComplex.
        if (aSerializer.RecordStrictOrder) {
            this.Id = aSerializer.ReadInt32("Id");
            this.Descricao = aSerializer.ReadWideString("Descricao");
            this.path = ((TGLatLng[])(aSerializer.Read("path", typeof(TGLatLng[]), StreamingFormat.Default)));
            this.Options = aSerializer.ReadWideString("Options");
            this.Cor = aSerializer.ReadWideString("Cor");
            this.Bounds = ((TGBound)(aSerializer.Read("Bounds", typeof(TGBound), StreamingFormat.Default)));
        }
        else {
            this.Bounds = ((TGBound)(aSerializer.Read("Bounds", typeof(TGBound), StreamingFormat.Default)));
            this.Cor = aSerializer.ReadWideString("Cor");
            this.Descricao = aSerializer.ReadWideString("Descricao");
            this.Id = aSerializer.ReadInt32("Id");
            this.Options = aSerializer.ReadWideString("Options");
            this.path = ((TGLatLng[])(aSerializer.Read("path", typeof(TGLatLng[]), StreamingFormat.Default)));
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // This must mirror ReadComplex in both branches. A change to either sequence also needs
        // the matching change in TGPoligono, which writes these fields itself when the order is
        // not strict.
        if (aSerializer.RecordStrictOrder) {
            aSerializer.WriteInt32("Id", this.Id);
            aSerializer.WriteWideString("Descricao", this.Descricao);
            aSerializer.Write("path", this.path, typeof(TGLatLng[]), StreamingFormat.Default);
            aSerializer.WriteWideString("Options", this.Options);
            aSerializer.WriteWideString("Cor", this.Cor);
            aSerializer.Write("Bounds", this.Bounds, typeof(TGBound), StreamingFormat.Default);
        }
        else {
            aSerializer.Write("Bounds", this.Bounds, typeof(TGBound), StreamingFormat.Default);
            aSerializer.WriteWideString("Cor", this.Cor);
            aSerializer.WriteWideString("Descricao", this.Descricao);
            aSerializer.WriteInt32("Id", this.Id);
            aSerializer.WriteWideString("Options", this.Options);
            aSerializer.Write("path", this.path, typeof(TGLatLng[]), StreamingFormat.Default);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TGPolilinha Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGPolilinha_Activator : TypeActivator {
    /// <summary>Constructor</summary>
    public TGPolilinha_Activator() {
    }
    
    /// <summary>Create a new instance of the TGPolilinha remotable type</summary>
    public override object CreateInstance() {
      return new TGPolilinha();
    }
  }
}
#pragma warning restore 1591
