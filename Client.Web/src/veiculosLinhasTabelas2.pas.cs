/*
 * Defines a serializable record of three integers, a string and a DateTime, together with the
 * activator that creates blank instances of it. WriteComplex and ReadComplex stream the members in
 * declaration order when RecordStrictOrder is set, and in alphabetical order otherwise. The two
 * orders differ only in the last two members.
 */
using System;

using RemObjects.SDK.Types;

using RemObjects.SDK;

namespace Client.Web {
   /// <summary>
   /// Links this type to veiculosLinhasTabelas_Activator below, so the two names must change
   /// together.
   /// </summary>
   [RemObjects.SDK.RemotableAttribute(ActivatorClass = typeof(veiculosLinhasTabelas_Activator))]
   [System.Reflection.Obfuscation(Exclude=true)]
   public class veiculosLinhasTabelas2 : RemObjects.SDK.Types.ComplexType {
      /// <summary>
      /// Members use lower-case names, and the same lower-case strings are the streamed names in
      /// ReadComplex and WriteComplex.
      /// </summary>
      private int __codigo;
      private int __codigoLinhaTabela;
      private int __codigoVeiculo;
      private string __identificadorVeiculo;
      private DateTime __dataHoraInicio;
      public virtual int codigo {
         get { return __codigo; }
         set { __codigo = value;}
      }

      public virtual int codigoLinhaTabela {
         get { return __codigoLinhaTabela; }
         set { __codigoLinhaTabela = value;}
      }

      public virtual int codigoVeiculo {
         get { return __codigoVeiculo; }
         set { __codigoVeiculo = value;}
      }

      /// <summary>
      /// Streamed as UTF-8, matching the ReadUtf8String and WriteUtf8String calls for this member.
      /// </summary>
      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string identificadorVeiculo {
         get { return __identificadorVeiculo; }
         set { __identificadorVeiculo = value;}
      }

      public virtual DateTime dataHoraInicio {
         get { return __dataHoraInicio; }
         set { __dataHoraInicio = value;}
      }
      /// <summary>
      /// Each branch must mirror the matching branch of WriteComplex. In both orders, codigo,
      /// codigoLinhaTabela and codigoVeiculo come first.
      /// </summary>
      public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
         if (aSerializer.RecordStrictOrder) {

            codigo = aSerializer.ReadInt32("codigo");
            codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
            codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
            identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
            dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
         }
         else {
            codigo = aSerializer.ReadInt32("codigo");
            codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
            codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
            // Sorted order puts dataHoraInicio ahead of identificadorVeiculo because 'd' precedes
            // 'i', which swaps the last two members relative to declaration order.
            dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
            identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
         }
      }

      /// <summary>
      /// Produces the sequence ReadComplex expects for the same RecordStrictOrder value.
      /// </summary>
      public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
         if (aSerializer.RecordStrictOrder) {

            aSerializer.WriteInt32("codigo", codigo);
            aSerializer.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
            aSerializer.WriteInt32("codigoVeiculo", codigoVeiculo);
            aSerializer.WriteUtf8String("identificadorVeiculo", identificadorVeiculo);
            aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
         }
         else {
            aSerializer.WriteInt32("codigo", codigo);
            aSerializer.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
            aSerializer.WriteInt32("codigoVeiculo", codigoVeiculo);
            // Mirrors the sorted read order, with dataHoraInicio before identificadorVeiculo.
            aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
            aSerializer.WriteUtf8String("identificadorVeiculo", identificadorVeiculo);
         }
      }
   }

   [RemObjects.SDK.ActivatorAttribute()]
   [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
   public class veiculosLinhasTabelas_Activator : RemObjects.SDK.TypeActivator {
      /// <summary>
      /// Returns an instance with zero codes, a null identifier and DateTime.MinValue, which
      /// ReadComplex then fills.
      /// </summary>
      public override object CreateInstance() {
         return new veiculosLinhasTabelas2();
      }
   }
}
