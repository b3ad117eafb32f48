/*
 * Defines a serializable record of three DateTime values and the activator that creates blank
 * instances of it. WriteComplex and ReadComplex stream the three members in declaration order when
 * the serializer sets RecordStrictOrder, and in alphabetical order otherwise.
 */
using System;

using RemObjects.SDK.Types;

using RemObjects.SDK;

namespace Client.Web {
   [RemObjects.SDK.RemotableAttribute(ActivatorClass = typeof(toleranciasTempo_Activator))]
   [System.Reflection.Obfuscation(Exclude=true)]
   public class toleranciasTempo2 : RemObjects.SDK.Types.ComplexType {
      /// <summary>
      /// All three members are DateTime values and hold DateTime.MinValue until they are set or
      /// read.
      /// </summary>
      private DateTime __Atraso;
      private DateTime __Adiantamento;
      private DateTime __Permanencia;
      public virtual DateTime Atraso {
         get { return __Atraso; }
         set { __Atraso = value;}
      }

      public virtual DateTime Adiantamento {
         get { return __Adiantamento; }
         set { __Adiantamento = value;}
      }

      public virtual DateTime Permanencia {
         get { return __Permanencia; }
         set { __Permanencia = value;}
      }
      /// <summary>
      /// Reads back what WriteComplex writes for the same RecordStrictOrder value. The two branches
      /// differ only in whether Atraso or Adiantamento comes first.
      /// </summary>
      public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
         if (aSerializer.RecordStrictOrder) {

            Atraso = aSerializer.ReadDateTime("Atraso");
            Adiantamento = aSerializer.ReadDateTime("Adiantamento");
            Permanencia = aSerializer.ReadDateTime("Permanencia");
         }
         else {
            // Alphabetical order puts Adiantamento before Atraso because 'd' precedes 't'.
            Adiantamento = aSerializer.ReadDateTime("Adiantamento");
            Atraso = aSerializer.ReadDateTime("Atraso");
            Permanencia = aSerializer.ReadDateTime("Permanencia");
         }
      }

      /// <summary>
      /// Each branch must stay in step with the matching branch of ReadComplex.
      /// </summary>
      public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
         if (aSerializer.RecordStrictOrder) {

            aSerializer.WriteDateTime("Atraso", Atraso);
            aSerializer.WriteDateTime("Adiantamento", Adiantamento);
            aSerializer.WriteDateTime("Permanencia", Permanencia);
         }
         else {
            aSerializer.WriteDateTime("Adiantamento", Adiantamento);
            aSerializer.WriteDateTime("Atraso", Atraso);
            aSerializer.WriteDateTime("Permanencia", Permanencia);
         }
      }
   }

   [RemObjects.SDK.ActivatorAttribute()]
   [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
   public class toleranciasTempo_Activator : RemObjects.SDK.TypeActivator {
      /// <summary>
      /// Returns an empty instance for ReadComplex to fill.
      /// </summary>
      public override object CreateInstance() {
         return new toleranciasTempo2();
      }
   }
}
