#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TGPoligono .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TGPoligono_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TGPoligono : TGPolilinha {
    
    /// <summary>
    /// Paths is a jagged array added on top of the single path inherited from TGPolilinha. Both are
    /// serialized, and nothing keeps them consistent.
    /// </summary>
    private Client.Web.TGLatLng[][] __Paths;
    
    /// <summary>
    /// Value of property Paths.
    /// </summary>
    public virtual Client.Web.TGLatLng[][] Paths {
      get {
        return this.__Paths;
      }
      set {
        this.__Paths = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // Strict order reads the inherited fields through the base first, then Paths.
        if (aSerializer.RecordStrictOrder) {
            base.ReadComplex(aSerializer);
            this.Paths = ((Client.Web.TGLatLng[][])(aSerializer.Read("Paths", typeof(Client.Web.TGLatLng[][]), StreamingFormat.Default)));
        }
        else {
            // Non-strict order cannot call the base, because inherited and own fields interleave
            // alphabetically. This list repeats TGPolilinha's fields and must be updated whenever
            // that class gains or renames one. "path" sorts before "Paths", so the ordering
            // ignores case.
            this.Bounds = ((TGBound)(aSerializer.Read("Bounds", typeof(TGBound), StreamingFormat.Default)));
            this.Cor = aSerializer.ReadWideString("Cor");
            this.Descricao = aSerializer.ReadWideString("Descricao");
            this.Id = aSerializer.ReadInt32("Id");
            this.Options = aSerializer.ReadWideString("Options");
            this.path = ((Client.Web.TGLatLng[])(aSerializer.Read("path", typeof(Client.Web.TGLatLng[]), StreamingFormat.Default)));
            this.Paths = ((Client.Web.TGLatLng[][])(aSerializer.Read("Paths", typeof(Client.Web.TGLatLng[][]), StreamingFormat.Default)));
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // This mirrors ReadComplex: in strict order the base fields go first, then Paths;
        // otherwise all seven fields go in the same alphabetical sequence as the read.
        if (aSerializer.RecordStrictOrder) {
            base.WriteComplex(aSerializer);
            aSerializer.Write("Paths", this.Paths, typeof(Client.Web.TGLatLng[][]), StreamingFormat.Default);
        }
        else {
            aSerializer.Write("Bounds", this.Bounds, typeof(TGBound), StreamingFormat.Default);
            aSerializer.WriteWideString("Cor", this.Cor);
            aSerializer.WriteWideString("Descricao", this.Descricao);
            aSerializer.WriteInt32("Id", this.Id);
            aSerializer.WriteWideString("Options", this.Options);
            aSerializer.Write("path", this.path, typeof(Client.Web.TGLatLng[]), StreamingFormat.Default);
            aSerializer.Write("Paths", this.Paths, typeof(Client.Web.TGLatLng[][]), StreamingFormat.Default);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TGPoligono Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGPoligono_Activator : TGPolilinha_Activator {
    /// <summary>Constructor</summary>
    public TGPoligono_Activator() {
    }
    
    /// <summary>Create a new instance of the TGPoligono remotable type</summary>
    public override object CreateInstance() {
      // This overrides the inherited activator's CreateInstance so that a TGPoligono is built, not
      // a TGPolilinha.
      return new TGPoligono();
    }
  }
}
#pragma warning restore 1591
