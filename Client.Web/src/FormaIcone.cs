/*
 * Carries one record of three values (an integer, an extension string and a binary payload) over
 * the RemObjects SDK wire by overriding ReadComplex and WriteComplex from ComplexType.
 * FormaIcone_Activator, named in the RemotableAttribute, lets the SDK create a blank FormaIcone.
 */
using System;
using RemObjects.SDK;

namespace Client.Web {
  #region FormaIcone
  [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(FormaIcone_Activator)), System.Reflection.Obfuscation(Exclude=true)]
  public class FormaIcone  : RemObjects.SDK.Types.ComplexType {
    private Int32 __Codigo;
    private String __ExtensaoImagem;
    private RemObjects.SDK.Types.Binary __Imagem;
    
    public virtual Int32 Codigo {
      get { return __Codigo; } set { __Codigo = value; }
    }
    
    /// <summary>
    /// This StreamAs format must agree with the ReadAnsiString and WriteAnsiString calls below, so
    /// change the attribute and the calls together.
    /// </summary>
    [RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.AnsiString)]
    public virtual String ExtensaoImagem {
      get { return __ExtensaoImagem; } set { __ExtensaoImagem = value; }
    }
    
    public virtual RemObjects.SDK.Types.Binary Imagem {
      get { return __Imagem; } set { __Imagem = value; }
    }
    
    /// <summary>
    /// Both branches read the same order because the declared order (Codigo, ExtensaoImagem,
    /// Imagem) is already alphabetical. Each branch must keep the order used by WriteComplex.
    /// </summary>
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        this.__Codigo = aSerializer.ReadInt32("Codigo");
        this.__ExtensaoImagem = aSerializer.ReadAnsiString("ExtensaoImagem");
        this.__Imagem = (RemObjects.SDK.Types.Binary)aSerializer.Read("Imagem", typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      }
      else {
        this.__Codigo = aSerializer.ReadInt32("Codigo");
        this.__ExtensaoImagem = aSerializer.ReadAnsiString("ExtensaoImagem");
        this.__Imagem = (RemObjects.SDK.Types.Binary)aSerializer.Read("Imagem", typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      }
    }
    
    /// <summary>
    /// The write order of each branch mirrors ReadComplex. A new field must be added to both
    /// branches of both methods.
    /// </summary>
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
      
      if (aSerializer.RecordStrictOrder) {
        aSerializer.WriteInt32("Codigo", this.__Codigo);
        aSerializer.WriteAnsiString("ExtensaoImagem", this.__ExtensaoImagem);
        aSerializer.Write("Imagem", this.__Imagem, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      }
      else {
        aSerializer.WriteInt32("Codigo", this.__Codigo);
        aSerializer.WriteAnsiString("ExtensaoImagem", this.__ExtensaoImagem);
        aSerializer.Write("Imagem", this.__Imagem, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      }
    }
  }
  #endregion
  
  #region FormaIcone_Activator
  [RemObjects.SDK.Activator, System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
  public class FormaIcone_Activator : RemObjects.SDK.TypeActivator {
    
    /// <summary>
    /// Returns a new FormaIcone with Codigo at zero and the string and binary fields null.
    /// </summary>
    public override object CreateInstance() {
      return new FormaIcone();
    }
  }
  #endregion
}
