#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  /// <summary>
  /// Remotable Type TGLatLng .
  /// </summary>
  [Remotable(ActivatorClass=typeof(TGLatLng_Activator))]
  [System.Reflection.Obfuscation(Exclude=true)]
  public class TGLatLng : ComplexType {
    
    /// <summary>
    /// In the non-strict branches these six fields appear sorted by name: codigo, datahora, html,
    /// lat, lng, velocidade.
    /// </summary>
    private double __lat;
    
    private double __lng;
    
    private DateTime __datahora;
    
    /// <summary>
    /// html is streamed as a wide string, so it keeps full Unicode text, unlike ANSI-streamed
    /// fields.
    /// </summary>
    private string __html;
    
    /// <summary>
    /// velocidade and codigo travel as 32-bit integers, so values outside the Int32 range cannot be
    /// carried.
    /// </summary>
    private int __velocidade;
    
    private int __codigo;
    
    /// <summary>
    /// Value of property lat.
    /// </summary>
    public virtual double lat {
      get {
        return this.__lat;
      }
      set {
        this.__lat = value;
      }
    }
    /// <summary>
    /// Value of property lng.
    /// </summary>
    public virtual double lng {
      get {
        return this.__lng;
      }
      set {
        this.__lng = value;
      }
    }
    /// <summary>
    /// Value of property datahora.
    /// </summary>
    public virtual DateTime datahora {
      get {
        return this.__datahora;
      }
      set {
        this.__datahora = value;
      }
    }
    /// <summary>
    /// Value of property html.
    /// </summary>
    [StreamAs(StreamingFormat.WideString)]
    public virtual string html {
      get {
        return this.__html;
      }
      set {
        this.__html = value;
      }
    }
    /// <summary>
    /// Value of property velocidade.
    /// </summary>
    public virtual int velocidade {
      get {
        return this.__velocidade;
      }
      set {
        this.__velocidade = value;
      }
    }
    /// <summary>
    /// Value of property codigo.
    /// </summary>
    public virtual int codigo {
      get {
        return this.__codigo;
      }
      set {
        this.__codigo = value;
      }
    }

    /// <summary>
    /// Read serialized fields using a Serializer.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer) {
        // The two branches differ only in order, not content. Put any new field into both: at its
        // declaration position for strict order and at its alphabetical position otherwise.
        // TGBound, TGPolilinha and TGPoligono embed this type, so their wire layout changes as
        // well.
        if (aSerializer.RecordStrictOrder) {
            this.lat = aSerializer.ReadDouble("lat");
            this.lng = aSerializer.ReadDouble("lng");
            this.datahora = aSerializer.ReadDateTime("datahora");
            this.html = aSerializer.ReadWideString("html");
            this.velocidade = aSerializer.ReadInt32("velocidade");
            this.codigo = aSerializer.ReadInt32("codigo");
        }
        else {
            this.codigo = aSerializer.ReadInt32("codigo");
            this.datahora = aSerializer.ReadDateTime("datahora");
            this.html = aSerializer.ReadWideString("html");
            this.lat = aSerializer.ReadDouble("lat");
            this.lng = aSerializer.ReadDouble("lng");
            this.velocidade = aSerializer.ReadInt32("velocidade");
        }
    }
    
    /// <summary>
    /// Write serialized fields using a Serializer.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer) {
        // This must mirror ReadComplex exactly. Strict order is lat, lng, datahora, html,
        // velocidade, codigo; otherwise it is codigo, datahora, html, lat, lng, velocidade.
        if (aSerializer.RecordStrictOrder) {
            aSerializer.WriteDouble("lat", this.lat);
            aSerializer.WriteDouble("lng", this.lng);
            aSerializer.WriteDateTime("datahora", this.datahora);
            aSerializer.WriteWideString("html", this.html);
            aSerializer.WriteInt32("velocidade", this.velocidade);
            aSerializer.WriteInt32("codigo", this.codigo);
        }
        else {
            aSerializer.WriteInt32("codigo", this.codigo);
            aSerializer.WriteDateTime("datahora", this.datahora);
            aSerializer.WriteWideString("html", this.html);
            aSerializer.WriteDouble("lat", this.lat);
            aSerializer.WriteDouble("lng", this.lng);
            aSerializer.WriteInt32("velocidade", this.velocidade);
        }
    }
  }
  
  /// <summary>
  /// This class serves to create instances of the TGLatLng Remotable Type.
  /// It is used internally by the RemObjects SDK infrastructure.
  /// </summary>
  [ActivatorAttribute()]
  [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGLatLng_Activator : TypeActivator {
    /// <summary>Constructor</summary>
    public TGLatLng_Activator() {
    }
    
    /// <summary>Create a new instance of the TGLatLng remotable type</summary>
    public override object CreateInstance() {
      return new TGLatLng();
    }
  }
}
#pragma warning restore 1591
