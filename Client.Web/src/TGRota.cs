/*
 * Extends TGEntidadeGeografica with route data and carries all of it over the RemObjects SDK wire:
 * a TGPolilinha, an array of nested TGRota values in Trechos, wide strings, integers, two DateTime
 * values and a Boolean. When the serializer's RecordStrictOrder is set, ReadComplex and
 * WriteComplex first hand the inherited members to the base class, then process this class's
 * fields in declaration order. Otherwise they list inherited and own members together in one
 * alphabetical sequence and reach the inherited ones through their properties. Because Trechos
 * holds TGRota instances, one route can contain others to any depth. TGRota_Activator, derived
 * from the base activator, creates the instances.
 */
using System;
using RemObjects.SDK;

namespace Client.Web {
  #region TGRota
  [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(TGRota_Activator)), System.Reflection.Obfuscation(Exclude=true)]
  public class TGRota  : TGEntidadeGeografica  {
    /// <summary>
    /// PoliLinha and Trechos go through the generic Read and Write calls with their types passed
    /// explicitly, not through a typed helper such as ReadInt32.
    /// </summary>
    private TGPolilinha __PoliLinha;
    /// <summary>
    /// Each element is a full TGRota with its own Trechos, so a nested route carries the same
    /// fields as the route that contains it.
    /// </summary>
    private TGRota[] __Trechos;
    private Int32 __Indice;
    private String __Rua;
    private String __TransversalInicio;
    private String __TransversalFim;
    /// <summary>
    /// DataAtivacao and Agendamento hold DateTime.MinValue until they are set.
    /// </summary>
    private DateTime __DataAtivacao;
    private Int32 __Inicio;
    private Int32 __Fim;
    private String __EstadoAnterior;
    private Int32 __InicioSequencia;
    private Int32 __Distancia;
    private Boolean __PossuiGeocode;
    private DateTime __Agendamento;
    private Int32 __CodigoImagem;
    
    public virtual TGPolilinha PoliLinha {
      get { return __PoliLinha; } set { __PoliLinha = value; }
    }
    
    public virtual TGRota[] Trechos {
      get { return __Trechos; } set { __Trechos = value; }
    }
    
    public virtual Int32 Indice {
      get { return __Indice; } set { __Indice = value; }
    }
    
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
    
    public virtual DateTime DataAtivacao {
      get { return __DataAtivacao; } set { __DataAtivacao = value; }
    }
    
    public virtual Int32 Inicio {
      get { return __Inicio; } set { __Inicio = value; }
    }
    
    public virtual Int32 Fim {
      get { return __Fim; } set { __Fim = value; }
    }
    
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String EstadoAnterior {
      get { return __EstadoAnterior; } set { __EstadoAnterior = value; }
    }
    
    public virtual Int32 InicioSequencia {
      get { return __InicioSequencia; } set { __InicioSequencia = value; }
    }
    
    public virtual Int32 Distancia {
      get { return __Distancia; } set { __Distancia = value; }
    }
    
    public virtual Boolean PossuiGeocode {
      get { return __PossuiGeocode; } set { __PossuiGeocode = value; }
    }
    
    public virtual DateTime Agendamento {
      get { return __Agendamento; } set { __Agendamento = value; }
    }
    
    public virtual Int32 CodigoImagem {
      get { return __CodigoImagem; } set { __CodigoImagem = value; }
    }
    
    /// <summary>
    /// In each branch the read order must match the one in WriteComplex.
    /// </summary>
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        // Runs before any of this class's fields so the inherited members come first. This matches
        // base.WriteComplex at the start of the strict write branch.
        base.ReadComplex(aSerializer);
        this.__PoliLinha = (TGPolilinha)aSerializer.Read("PoliLinha", typeof(TGPolilinha), RemObjects.SDK.StreamingFormat.Default);
        this.__Trechos = (TGRota[])aSerializer.Read("Trechos", typeof(TGRota[]), RemObjects.SDK.StreamingFormat.Default);
        this.__Indice = aSerializer.ReadInt32("Indice");
        this.__Rua = aSerializer.ReadWideString("Rua");
        this.__TransversalInicio = aSerializer.ReadWideString("TransversalInicio");
        this.__TransversalFim = aSerializer.ReadWideString("TransversalFim");
        this.__DataAtivacao = aSerializer.ReadDateTime("DataAtivacao");
        this.__Inicio = aSerializer.ReadInt32("Inicio");
        this.__Fim = aSerializer.ReadInt32("Fim");
        this.__EstadoAnterior = aSerializer.ReadWideString("EstadoAnterior");
        this.__InicioSequencia = aSerializer.ReadInt32("InicioSequencia");
        this.__Distancia = aSerializer.ReadInt32("Distancia");
        this.__PossuiGeocode = aSerializer.ReadBoolean("PossuiGeocode");
        this.__Agendamento = aSerializer.ReadDateTime("Agendamento");
        this.__CodigoImagem = aSerializer.ReadInt32("CodigoImagem");
      }
      else {
        // The non-strict order is alphabetical across inherited and own members: Agendamento, then
        // Apelido, Codigo, CodigoImagem, CodigoTipo and so on. The base members Apelido, Codigo,
        // CodigoTipo, Descricao and Tipo are interleaved and set through their properties instead
        // of through base.ReadComplex. A member added to TGEntidadeGeografica is therefore not
        // read here unless it is listed by hand.
        this.__Agendamento = aSerializer.ReadDateTime("Agendamento");
        this.Apelido = aSerializer.ReadWideString("Apelido");
        this.Codigo = aSerializer.ReadInt32("Codigo");
        this.__CodigoImagem = aSerializer.ReadInt32("CodigoImagem");
        this.CodigoTipo = aSerializer.ReadInt32("CodigoTipo");
        this.__DataAtivacao = aSerializer.ReadDateTime("DataAtivacao");
        this.Descricao = aSerializer.ReadWideString("Descricao");
        this.__Distancia = aSerializer.ReadInt32("Distancia");
        this.__EstadoAnterior = aSerializer.ReadWideString("EstadoAnterior");
        this.__Fim = aSerializer.ReadInt32("Fim");
        this.__Indice = aSerializer.ReadInt32("Indice");
        this.__Inicio = aSerializer.ReadInt32("Inicio");
        this.__InicioSequencia = aSerializer.ReadInt32("InicioSequencia");
        // PoliLinha sorts between InicioSequencia and PossuiGeocode, and Trechos comes last, after
        // TransversalInicio.
        this.__PoliLinha = (TGPolilinha)aSerializer.Read("PoliLinha", typeof(TGPolilinha), RemObjects.SDK.StreamingFormat.Default);
        this.__PossuiGeocode = aSerializer.ReadBoolean("PossuiGeocode");
        this.__Rua = aSerializer.ReadWideString("Rua");
        this.Tipo = aSerializer.ReadWideString("Tipo");
        this.__TransversalFim = aSerializer.ReadWideString("TransversalFim");
        this.__TransversalInicio = aSerializer.ReadWideString("TransversalInicio");
        this.__Trechos = (TGRota[])aSerializer.Read("Trechos", typeof(TGRota[]), RemObjects.SDK.StreamingFormat.Default);
      }
    }
    
    /// <summary>
    /// This is the write side of the same two orders, so every change here needs the matching
    /// change in ReadComplex.
    /// </summary>
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        // Writes the inherited members before this class's fields. It is the counterpart of
        // base.ReadComplex in the strict read branch.
        base.WriteComplex(aSerializer);
        aSerializer.Write("PoliLinha", this.__PoliLinha, typeof(TGPolilinha), RemObjects.SDK.StreamingFormat.Default);
        aSerializer.Write("Trechos", this.__Trechos, typeof(TGRota[]), RemObjects.SDK.StreamingFormat.Default);
        aSerializer.WriteInt32("Indice", this.__Indice);
        aSerializer.WriteWideString("Rua", this.__Rua);
        aSerializer.WriteWideString("TransversalInicio", this.__TransversalInicio);
        aSerializer.WriteWideString("TransversalFim", this.__TransversalFim);
        aSerializer.WriteDateTime("DataAtivacao", this.__DataAtivacao);
        aSerializer.WriteInt32("Inicio", this.__Inicio);
        aSerializer.WriteInt32("Fim", this.__Fim);
        aSerializer.WriteWideString("EstadoAnterior", this.__EstadoAnterior);
        aSerializer.WriteInt32("InicioSequencia", this.__InicioSequencia);
        aSerializer.WriteInt32("Distancia", this.__Distancia);
        aSerializer.WriteBoolean("PossuiGeocode", this.__PossuiGeocode);
        aSerializer.WriteDateTime("Agendamento", this.__Agendamento);
        aSerializer.WriteInt32("CodigoImagem", this.__CodigoImagem);
      }
      else {
        // Uses the same interleaved alphabetical sequence as the non-strict read branch. It reads
        // the inherited values through the Apelido, Codigo, CodigoTipo, Descricao and Tipo
        // properties.
        aSerializer.WriteDateTime("Agendamento", this.__Agendamento);
        aSerializer.WriteWideString("Apelido", this.Apelido);
        aSerializer.WriteInt32("Codigo", this.Codigo);
        aSerializer.WriteInt32("CodigoImagem", this.__CodigoImagem);
        aSerializer.WriteInt32("CodigoTipo", this.CodigoTipo);
        aSerializer.WriteDateTime("DataAtivacao", this.__DataAtivacao);
        aSerializer.WriteWideString("Descricao", this.Descricao);
        aSerializer.WriteInt32("Distancia", this.__Distancia);
        aSerializer.WriteWideString("EstadoAnterior", this.__EstadoAnterior);
        aSerializer.WriteInt32("Fim", this.__Fim);
        aSerializer.WriteInt32("Indice", this.__Indice);
        aSerializer.WriteInt32("Inicio", this.__Inicio);
        aSerializer.WriteInt32("InicioSequencia", this.__InicioSequencia);
        aSerializer.Write("PoliLinha", this.__PoliLinha, typeof(TGPolilinha), RemObjects.SDK.StreamingFormat.Default);
        aSerializer.WriteBoolean("PossuiGeocode", this.__PossuiGeocode);
        aSerializer.WriteWideString("Rua", this.__Rua);
        aSerializer.WriteWideString("Tipo", this.Tipo);
        aSerializer.WriteWideString("TransversalFim", this.__TransversalFim);
        aSerializer.WriteWideString("TransversalInicio", this.__TransversalInicio);
        // Trechos is written last in this order. Its elements are TGRota values, so each carries
        // its own nested Trechos inside the message.
        aSerializer.Write("Trechos", this.__Trechos, typeof(TGRota[]), RemObjects.SDK.StreamingFormat.Default);
      }
    }
  }
  #endregion
  
  #region TGRota_Activator
  [RemObjects.SDK.Activator, System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TGRota_Activator : TGEntidadeGeografica_Activator {
    
    /// <summary>
    /// Overrides the base activator so the SDK receives a TGRota rather than a base instance. The
    /// new object has null strings, PoliLinha and Trechos, zero integers, PossuiGeocode false and
    /// DateTime.MinValue dates.
    /// </summary>
    public override object CreateInstance() {
      return new TGRota();
    }
  }
  #endregion
}
