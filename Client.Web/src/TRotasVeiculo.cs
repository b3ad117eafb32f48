/*
 * Carries a record of an integer Codigo and four wide strings over the RemObjects SDK wire.
 * ReadComplex and WriteComplex use declared order when the serializer's RecordStrictOrder is set
 * and alphabetical order by member name when it is not. Each method's branches must stay in step
 * with the other method's. TRotasVeiculo_Activator supplies blank instances for the SDK.
 */
using System;
using RemObjects.SDK;

namespace Client.Web {
  #region TRotasVeiculo
  [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(TRotasVeiculo_Activator)), System.Reflection.Obfuscation(Exclude=true)]
  public class TRotasVeiculo  : RemObjects.SDK.Types.ComplexType {
    private Int32 __Codigo;
    private String __Identificador;
    private String __Placa;
    private String __Descricao;
    private String __Operacao;
    
    public virtual Int32 Codigo {
      get { return __Codigo; } set { __Codigo = value; }
    }
    
    /// <summary>
    /// Identificador, Placa, Descricao and Operacao are all marked WideString to match the
    /// ReadWideString and WriteWideString calls.
    /// </summary>
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String Identificador {
      get { return __Identificador; } set { __Identificador = value; }
    }
    
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String Placa {
      get { return __Placa; } set { __Placa = value; }
    }
    
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String Descricao {
      get { return __Descricao; } set { __Descricao = value; }
    }
    
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.WideString)]
    public virtual String Operacao {
      get { return __Operacao; } set { __Operacao = value; }
    }
    
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        this.__Codigo = aSerializer.ReadInt32("Codigo");
        this.__Identificador = aSerializer.ReadWideString("Identificador");
        this.__Placa = aSerializer.ReadWideString("Placa");
        this.__Descricao = aSerializer.ReadWideString("Descricao");
        this.__Operacao = aSerializer.ReadWideString("Operacao");
      }
      else {
        // These are sorted by name, so Descricao moves from fourth place to second and Placa from
        // third place to last.
        this.__Codigo = aSerializer.ReadInt32("Codigo");
        this.__Descricao = aSerializer.ReadWideString("Descricao");
        this.__Identificador = aSerializer.ReadWideString("Identificador");
        this.__Operacao = aSerializer.ReadWideString("Operacao");
        this.__Placa = aSerializer.ReadWideString("Placa");
      }
    }
    
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        aSerializer.WriteInt32("Codigo", this.__Codigo);
        aSerializer.WriteWideString("Identificador", this.__Identificador);
        aSerializer.WriteWideString("Placa", this.__Placa);
        aSerializer.WriteWideString("Descricao", this.__Descricao);
        aSerializer.WriteWideString("Operacao", this.__Operacao);
      }
      else {
        // Mirrors the sorted read order exactly. A field added to the class belongs in both
        // branches of both methods.
        aSerializer.WriteInt32("Codigo", this.__Codigo);
        aSerializer.WriteWideString("Descricao", this.__Descricao);
        aSerializer.WriteWideString("Identificador", this.__Identificador);
        aSerializer.WriteWideString("Operacao", this.__Operacao);
        aSerializer.WriteWideString("Placa", this.__Placa);
      }
    }
  }
  #endregion
  
  #region TRotasVeiculo_Activator
  [RemObjects.SDK.Activator, System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class TRotasVeiculo_Activator : RemObjects.SDK.TypeActivator {
    
    /// <summary>
    /// Returns an instance with Codigo at zero and every string null.
    /// </summary>
    public override object CreateInstance() {
      return new TRotasVeiculo();
    }
  }
  #endregion
}
