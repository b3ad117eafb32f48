/*
 * Moves a record of ten values over the RemObjects SDK wire: integer codes, three wide strings,
 * the doubles Latitude and Longitude, and the integer Raio. ReadComplex and WriteComplex check the
 * serializer's RecordStrictOrder flag and use declared order when it is set and alphabetical order
 * by member name when it is not. The two methods must keep identical orders branch for branch, so
 * that a stream written by one side reads back field for field on the other. TGPacman_Activator
 * gives the SDK a way to create an empty instance.
 */
using System;
using RemObjects.SDK;

namespace Client.Web {
  #region TGPacman
  [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(TGPacman_Activator)), System.Reflection.Obfuscation(Exclude=true)]
  public class TGPacman  : RemObjects.SDK.Types.ComplexType {
    private Int32 __Codigo;
    private Int32 __Sequencia;
    private String __Rua;
    private String __TransversalInicio;
    private String __TransversalFim;
    private Int32 __CodigoRota;
    private Int32 __CodigoTrecho;
    private Double __Latitude;
    private Double __Longitude;
    private Int32 __Raio;
    
    public virtual Int32 Codigo {
      get { return __Codigo; } set { __Codigo = value; }
    }
    
    public virtual Int32 Sequencia {
      get { return __Sequencia; } set { __Sequencia = value; }
    }
    
    /// <summary>
    /// Rua, TransversalInicio and TransversalFim are all marked WideString, which matches the
    /// ReadWideString and WriteWideString calls. Keep the attribute and the calls in step if the
    /// encoding changes.
    /// </summary>
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String Rua {
      get { return __Rua; } set { __Rua = value; }
    }
    
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String TransversalInicio {
      get { return __TransversalInicio; } set { __TransversalInicio = value; }
    }
    
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String TransversalFim {
      get { return __TransversalFim; } set { __TransversalFim = value; }
    }
    
    public virtual Int32 CodigoRota {
      get { return __CodigoRota; } set { __CodigoRota = value; }
    }
    
    public virtual Int32 CodigoTrecho {
      get { return __CodigoTrecho; } set { __CodigoTrecho = value; }
    }
    
    public virtual Double Latitude {
      get { return __Latitude; } set { __Latitude = value; }
    }
    
    public virtual Double Longitude {
      get { return __Longitude; } set { __Longitude = value; }
    }
    
    public virtual Int32 Raio {
      get { return __Raio; } set { __Raio = value; }
    }
    
    /// <summary>
    /// In the strict branch the fields come in declaration order. The other branch sorts them by
    /// name: Codigo, CodigoRota and CodigoTrecho come first, and TransversalFim comes before
    /// TransversalInicio because "F" sorts before "I".
    /// </summary>
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        this.__Codigo = aSerializer.ReadInt32("Codigo");
        this.__Sequencia = aSerializer.ReadInt32("Sequencia");
        this.__Rua = aSerializer.ReadWideString("Rua");
        this.__TransversalInicio = aSerializer.ReadWideString("TransversalInicio");
        this.__TransversalFim = aSerializer.ReadWideString("TransversalFim");
        this.__CodigoRota = aSerializer.ReadInt32("CodigoRota");
        this.__CodigoTrecho = aSerializer.ReadInt32("CodigoTrecho");
        this.__Latitude = aSerializer.ReadDouble("Latitude");
        this.__Longitude = aSerializer.ReadDouble("Longitude");
        this.__Raio = aSerializer.ReadInt32("Raio");
      }
      else {
        // This is alphabetical order by member name, so Sequencia moves from second place to
        // eighth. A new field must go in at its sorted position here and in the matching write
        // branch.
        this.__Codigo = aSerializer.ReadInt32("Codigo");
        this.__CodigoRota = aSerializer.ReadInt32("CodigoRota");
        this.__CodigoTrecho = aSerializer.ReadInt32("CodigoTrecho");
        this.__Latitude = aSerializer.ReadDouble("Latitude");
        this.__Longitude = aSerializer.ReadDouble("Longitude");
        this.__Raio = aSerializer.ReadInt32("Raio");
        this.__Rua = aSerializer.ReadWideString("Rua");
        this.__Sequencia = aSerializer.ReadInt32("Sequencia");
        this.__TransversalFim = aSerializer.ReadWideString("TransversalFim");
        this.__TransversalInicio = aSerializer.ReadWideString("TransversalInicio");
      }
    }
    
    /// <summary>
    /// Mirrors ReadComplex branch for branch, with the same field names and value types in the same
    /// positions.
    /// </summary>
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        aSerializer.WriteInt32("Codigo", this.__Codigo);
        aSerializer.WriteInt32("Sequencia", this.__Sequencia);
        aSerializer.WriteWideString("Rua", this.__Rua);
        aSerializer.WriteWideString("TransversalInicio", this.__TransversalInicio);
        aSerializer.WriteWideString("TransversalFim", this.__TransversalFim);
        aSerializer.WriteInt32("CodigoRota", this.__CodigoRota);
        aSerializer.WriteInt32("CodigoTrecho", this.__CodigoTrecho);
        aSerializer.WriteDouble("Latitude", this.__Latitude);
        aSerializer.WriteDouble("Longitude", this.__Longitude);
        aSerializer.WriteInt32("Raio", this.__Raio);
      }
      else {
        // Must list the fields exactly as the non-strict read branch does, one call per field in
        // the same sorted sequence.
        aSerializer.WriteInt32("Codigo", this.__Codigo);
        aSerializer.WriteInt32("CodigoRota", this.__CodigoRota);
        aSerializer.WriteInt32("CodigoTrecho", this.__CodigoTrecho);
        aSerializer.WriteDouble("Latitude", this.__Latitude);
        aSerializer.WriteDouble("Longitude", this.__Longitude);
        aSerializer.WriteInt32("Raio", this.__Raio);
        aSerializer.WriteWideString("Rua", this.__Rua);
        aSerializer.WriteInt32("Sequencia", this.__Sequencia);
        aSerializer.WriteWideString("TransversalFim", this.__TransversalFim);
        aSerializer.WriteWideString("TransversalInicio", this.__TransversalInicio);
      }
    }
  }
  #endregion
  
  #region TGPacman_Activator
  [RemObjects.SDK.Activator, System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGPacman_Activator : RemObjects.SDK.TypeActivator {
    
    /// <summary>
    /// Returns a TGPacman whose integers and doubles are zero and whose strings are null.
    /// </summary>
    public override object CreateInstance() {
      return new TGPacman();
    }
  }
  #endregion
}
