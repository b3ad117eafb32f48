/*
 * Holds a flat record of thirty values (twenty integers, eight strings, one DateTime and one
 * string array), which the proxy's InformarNovosAlarmesBus sends as an array. The type also
 * defines how that record is streamed. WriteComplex and ReadComplex each pick one of two fixed
 * member orders depending on the serializer's RecordStrictOrder flag: declaration order when it is
 * set, alphabetical order by name otherwise. The activator at the end gives the SDK a blank
 * instance for ReadComplex to fill. The properties store and return values without any checks.
 */
using System;

using RemObjects.SDK.Types;

using RemObjects.SDK;

namespace Client.Web {
   /// <summary>
   /// ActivatorClass ties this type to avisoNovosAlarmesBus_Activator below, so the two names must
   /// change together.
   /// </summary>
   [RemObjects.SDK.RemotableAttribute(ActivatorClass = typeof(avisoNovosAlarmesBus_Activator))]
   [System.Reflection.Obfuscation(Exclude=true)]
   public class avisoNovosAlarmesBus2 : RemObjects.SDK.Types.ComplexType {
      /// <summary>
      /// Backing fields start at the CLR defaults (0, null, DateTime.MinValue) and are only changed
      /// through the properties, which ReadComplex assigns.
      /// </summary>
      private int __CodigoAlarmeVeiculo;
      private int __CodigoAlarmeEvento;
      private int __CodigoVeiculo;
      private int __CodigoDispositivo;
      private int __CodigoEmpresa;
      private int __CodigoOperacao;
      /// <summary>
      /// Latitude and Longitude are plain integers here; no scaling or conversion happens in this
      /// type.
      /// </summary>
      private int __Latitude;
      private int __Longitude;
      private DateTime __DataHora;
      private int __Velocidade;
      private string __Logradouro;
      private string __Status;
      private int __NivelAcesso;
      private int __Prioridade;
      private int __CodigoInconformPacMan;
      private string __CodigoOS;
      private int __CodigoSetorCumprimento;
      private int __TipoAtraso;
      private string __Identificador;
      private string __Placa;
      private string __DescricaoAlarme;
      private string __Operacao;
      private string __Observacao;
      private int __CodigoLinha;
      private int __CodigoRegistroTerminal;
      private int __CodigoRegistroTerminalOcorrencia;
      /// <summary>
      /// Adicionais is the only array member. It is streamed whole through the generic Read and
      /// Write calls rather than a typed helper.
      /// </summary>
      private string[] __Adicionais;
      private int __RegraOrigem;
      private int __CodigoJustificativa;
      private int __CodigoJustificativaInvalidacao;
      /// <summary>
      /// Every property is virtual and passes straight through to its field. The streamed names in
      /// ReadComplex and WriteComplex are string literals, so renaming a property does not change
      /// the name it is streamed under.
      /// </summary>
      public virtual int CodigoAlarmeVeiculo {
         get { return __CodigoAlarmeVeiculo; }
         set { __CodigoAlarmeVeiculo = value;}
      }

      public virtual int CodigoAlarmeEvento {
         get { return __CodigoAlarmeEvento; }
         set { __CodigoAlarmeEvento = value;}
      }

      public virtual int CodigoVeiculo {
         get { return __CodigoVeiculo; }
         set { __CodigoVeiculo = value;}
      }

      public virtual int CodigoDispositivo {
         get { return __CodigoDispositivo; }
         set { __CodigoDispositivo = value;}
      }

      public virtual int CodigoEmpresa {
         get { return __CodigoEmpresa; }
         set { __CodigoEmpresa = value;}
      }

      public virtual int CodigoOperacao {
         get { return __CodigoOperacao; }
         set { __CodigoOperacao = value;}
      }

      public virtual int Latitude {
         get { return __Latitude; }
         set { __Latitude = value;}
      }

      public virtual int Longitude {
         get { return __Longitude; }
         set { __Longitude = value;}
      }

      /// <summary>
      /// DataHora is held as a DateTime, with no time-zone conversion in this type.
      /// </summary>
      public virtual DateTime DataHora {
         get { return __DataHora; }
         set { __DataHora = value;}
      }

      public virtual int Velocidade {
         get { return __Velocidade; }
         set { __Velocidade = value;}
      }

      /// <summary>
      /// StreamAs Utf8String marks the members streamed as UTF-8. It agrees with the ReadUtf8String
      /// and WriteUtf8String calls used for the same members below, and a new string member needs
      /// both.
      /// </summary>
      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string Logradouro {
         get { return __Logradouro; }
         set { __Logradouro = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string Status {
         get { return __Status; }
         set { __Status = value;}
      }

      public virtual int NivelAcesso {
         get { return __NivelAcesso; }
         set { __NivelAcesso = value;}
      }

      public virtual int Prioridade {
         get { return __Prioridade; }
         set { __Prioridade = value;}
      }

      public virtual int CodigoInconformPacMan {
         get { return __CodigoInconformPacMan; }
         set { __CodigoInconformPacMan = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string CodigoOS {
         get { return __CodigoOS; }
         set { __CodigoOS = value;}
      }

      public virtual int CodigoSetorCumprimento {
         get { return __CodigoSetorCumprimento; }
         set { __CodigoSetorCumprimento = value;}
      }

      public virtual int TipoAtraso {
         get { return __TipoAtraso; }
         set { __TipoAtraso = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string Identificador {
         get { return __Identificador; }
         set { __Identificador = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string Placa {
         get { return __Placa; }
         set { __Placa = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string DescricaoAlarme {
         get { return __DescricaoAlarme; }
         set { __DescricaoAlarme = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string Operacao {
         get { return __Operacao; }
         set { __Operacao = value;}
      }

      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string Observacao {
         get { return __Observacao; }
         set { __Observacao = value;}
      }

      public virtual int CodigoLinha {
         get { return __CodigoLinha; }
         set { __CodigoLinha = value;}
      }

      public virtual int CodigoRegistroTerminal {
         get { return __CodigoRegistroTerminal; }
         set { __CodigoRegistroTerminal = value;}
      }

      public virtual int CodigoRegistroTerminalOcorrencia {
         get { return __CodigoRegistroTerminalOcorrencia; }
         set { __CodigoRegistroTerminalOcorrencia = value;}
      }

      /// <summary>
      /// Matches the Utf8String format that ReadComplex and WriteComplex pass along with
      /// typeof(string[]) for this member.
      /// </summary>
      [RemObjects.SDK.StreamAsAttribute(RemObjects.SDK.StreamingFormat.Utf8String)]
      public virtual string[] Adicionais {
         get { return __Adicionais; }
         set { __Adicionais = value;}
      }

      public virtual int RegraOrigem {
         get { return __RegraOrigem; }
         set { __RegraOrigem = value;}
      }

      public virtual int CodigoJustificativa {
         get { return __CodigoJustificativa; }
         set { __CodigoJustificativa = value;}
      }

      public virtual int CodigoJustificativaInvalidacao {
         get { return __CodigoJustificativaInvalidacao; }
         set { __CodigoJustificativaInvalidacao = value;}
      }
      /// <summary>
      /// Fills this instance from the serializer, one named value per member. For the same
      /// RecordStrictOrder value, the sequence must exactly mirror WriteComplex. Otherwise a reader
      /// that takes values in order would, for example, assign CodigoAlarmeEvento's integer to
      /// CodigoAlarmeVeiculo when the first two are swapped.
      /// </summary>
      public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
         // Strict order reads members in declaration order, starting with CodigoAlarmeVeiculo and
         // ending with CodigoJustificativaInvalidacao.
         if (aSerializer.RecordStrictOrder) {

            CodigoAlarmeVeiculo = aSerializer.ReadInt32("CodigoAlarmeVeiculo");
            CodigoAlarmeEvento = aSerializer.ReadInt32("CodigoAlarmeEvento");
            CodigoVeiculo = aSerializer.ReadInt32("CodigoVeiculo");
            CodigoDispositivo = aSerializer.ReadInt32("CodigoDispositivo");
            CodigoEmpresa = aSerializer.ReadInt32("CodigoEmpresa");
            CodigoOperacao = aSerializer.ReadInt32("CodigoOperacao");
            Latitude = aSerializer.ReadInt32("Latitude");
            Longitude = aSerializer.ReadInt32("Longitude");
            // DataHora is the only DateTime member and uses the DateTime-specific read.
            DataHora = aSerializer.ReadDateTime("DataHora");
            Velocidade = aSerializer.ReadInt32("Velocidade");
            // String members use the UTF-8 read calls that match the StreamAs attribute on their
            // properties.
            Logradouro = aSerializer.ReadUtf8String("Logradouro");
            Status = aSerializer.ReadUtf8String("Status");
            NivelAcesso = aSerializer.ReadInt32("NivelAcesso");
            Prioridade = aSerializer.ReadInt32("Prioridade");
            CodigoInconformPacMan = aSerializer.ReadInt32("CodigoInconformPacMan");
            CodigoOS = aSerializer.ReadUtf8String("CodigoOS");
            CodigoSetorCumprimento = aSerializer.ReadInt32("CodigoSetorCumprimento");
            TipoAtraso = aSerializer.ReadInt32("TipoAtraso");
            Identificador = aSerializer.ReadUtf8String("Identificador");
            Placa = aSerializer.ReadUtf8String("Placa");
            DescricaoAlarme = aSerializer.ReadUtf8String("DescricaoAlarme");
            Operacao = aSerializer.ReadUtf8String("Operacao");
            Observacao = aSerializer.ReadUtf8String("Observacao");
            CodigoLinha = aSerializer.ReadInt32("CodigoLinha");
            CodigoRegistroTerminal = aSerializer.ReadInt32("CodigoRegistroTerminal");
            CodigoRegistroTerminalOcorrencia = aSerializer.ReadInt32("CodigoRegistroTerminalOcorrencia");
            // Generic Read returns object, hence the cast to string[]. The type and format
            // arguments must match those in WriteComplex.
            Adicionais = (string[])aSerializer.Read("Adicionais", typeof(string[]), RemObjects.SDK.StreamingFormat.Utf8String);
            RegraOrigem = aSerializer.ReadInt32("RegraOrigem");
            CodigoJustificativa = aSerializer.ReadInt32("CodigoJustificativa");
            CodigoJustificativaInvalidacao = aSerializer.ReadInt32("CodigoJustificativaInvalidacao");
         }
         else {
            // Non-strict order sorts names alphabetically, ignoring case. Adicionais comes first,
            // and CodigoOperacao precedes CodigoOS because 'p' sorts before 's', although an
            // ordinal comparison would put the uppercase 'S' first.
            Adicionais = (string[])aSerializer.Read("Adicionais", typeof(string[]), RemObjects.SDK.StreamingFormat.Utf8String);
            CodigoAlarmeEvento = aSerializer.ReadInt32("CodigoAlarmeEvento");
            CodigoAlarmeVeiculo = aSerializer.ReadInt32("CodigoAlarmeVeiculo");
            CodigoDispositivo = aSerializer.ReadInt32("CodigoDispositivo");
            CodigoEmpresa = aSerializer.ReadInt32("CodigoEmpresa");
            CodigoInconformPacMan = aSerializer.ReadInt32("CodigoInconformPacMan");
            CodigoJustificativa = aSerializer.ReadInt32("CodigoJustificativa");
            CodigoJustificativaInvalidacao = aSerializer.ReadInt32("CodigoJustificativaInvalidacao");
            CodigoLinha = aSerializer.ReadInt32("CodigoLinha");
            CodigoOperacao = aSerializer.ReadInt32("CodigoOperacao");
            CodigoOS = aSerializer.ReadUtf8String("CodigoOS");
            CodigoRegistroTerminal = aSerializer.ReadInt32("CodigoRegistroTerminal");
            CodigoRegistroTerminalOcorrencia = aSerializer.ReadInt32("CodigoRegistroTerminalOcorrencia");
            CodigoSetorCumprimento = aSerializer.ReadInt32("CodigoSetorCumprimento");
            CodigoVeiculo = aSerializer.ReadInt32("CodigoVeiculo");
            DataHora = aSerializer.ReadDateTime("DataHora");
            DescricaoAlarme = aSerializer.ReadUtf8String("DescricaoAlarme");
            Identificador = aSerializer.ReadUtf8String("Identificador");
            Latitude = aSerializer.ReadInt32("Latitude");
            // Logradouro precedes Longitude because 'g' sorts before 'n'. A new member must go
            // into this sorted list at its alphabetical place, and at the same place in the else
            // branch of WriteComplex.
            Logradouro = aSerializer.ReadUtf8String("Logradouro");
            Longitude = aSerializer.ReadInt32("Longitude");
            NivelAcesso = aSerializer.ReadInt32("NivelAcesso");
            Observacao = aSerializer.ReadUtf8String("Observacao");
            Operacao = aSerializer.ReadUtf8String("Operacao");
            Placa = aSerializer.ReadUtf8String("Placa");
            Prioridade = aSerializer.ReadInt32("Prioridade");
            RegraOrigem = aSerializer.ReadInt32("RegraOrigem");
            Status = aSerializer.ReadUtf8String("Status");
            TipoAtraso = aSerializer.ReadInt32("TipoAtraso");
            Velocidade = aSerializer.ReadInt32("Velocidade");
         }
      }

      /// <summary>
      /// Writes every member under its name, producing the sequence ReadComplex expects:
      /// declaration order when RecordStrictOrder is set, alphabetical order otherwise. Values are
      /// passed as held, with nothing skipped, so all thirty members appear in both branches.
      /// </summary>
      public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
         if (aSerializer.RecordStrictOrder) {

            // Same order as the strict branch of ReadComplex, member for member.
            aSerializer.WriteInt32("CodigoAlarmeVeiculo", CodigoAlarmeVeiculo);
            aSerializer.WriteInt32("CodigoAlarmeEvento", CodigoAlarmeEvento);
            aSerializer.WriteInt32("CodigoVeiculo", CodigoVeiculo);
            aSerializer.WriteInt32("CodigoDispositivo", CodigoDispositivo);
            aSerializer.WriteInt32("CodigoEmpresa", CodigoEmpresa);
            aSerializer.WriteInt32("CodigoOperacao", CodigoOperacao);
            aSerializer.WriteInt32("Latitude", Latitude);
            aSerializer.WriteInt32("Longitude", Longitude);
            aSerializer.WriteDateTime("DataHora", DataHora);
            aSerializer.WriteInt32("Velocidade", Velocidade);
            aSerializer.WriteUtf8String("Logradouro", Logradouro);
            aSerializer.WriteUtf8String("Status", Status);
            aSerializer.WriteInt32("NivelAcesso", NivelAcesso);
            aSerializer.WriteInt32("Prioridade", Prioridade);
            aSerializer.WriteInt32("CodigoInconformPacMan", CodigoInconformPacMan);
            aSerializer.WriteUtf8String("CodigoOS", CodigoOS);
            aSerializer.WriteInt32("CodigoSetorCumprimento", CodigoSetorCumprimento);
            aSerializer.WriteInt32("TipoAtraso", TipoAtraso);
            aSerializer.WriteUtf8String("Identificador", Identificador);
            aSerializer.WriteUtf8String("Placa", Placa);
            aSerializer.WriteUtf8String("DescricaoAlarme", DescricaoAlarme);
            aSerializer.WriteUtf8String("Operacao", Operacao);
            aSerializer.WriteUtf8String("Observacao", Observacao);
            aSerializer.WriteInt32("CodigoLinha", CodigoLinha);
            aSerializer.WriteInt32("CodigoRegistroTerminal", CodigoRegistroTerminal);
            aSerializer.WriteInt32("CodigoRegistroTerminalOcorrencia", CodigoRegistroTerminalOcorrencia);
            // Adicionais sits between CodigoRegistroTerminalOcorrencia and RegraOrigem here, as in
            // the field declarations, but comes first in the sorted branch below.
            aSerializer.Write("Adicionais", Adicionais, typeof(string[]), RemObjects.SDK.StreamingFormat.Utf8String);
            aSerializer.WriteInt32("RegraOrigem", RegraOrigem);
            aSerializer.WriteInt32("CodigoJustificativa", CodigoJustificativa);
            aSerializer.WriteInt32("CodigoJustificativaInvalidacao", CodigoJustificativaInvalidacao);
         }
         else {
            // Sorted branch; it mirrors the else branch of ReadComplex member for member.
            aSerializer.Write("Adicionais", Adicionais, typeof(string[]), RemObjects.SDK.StreamingFormat.Utf8String);
            aSerializer.WriteInt32("CodigoAlarmeEvento", CodigoAlarmeEvento);
            aSerializer.WriteInt32("CodigoAlarmeVeiculo", CodigoAlarmeVeiculo);
            aSerializer.WriteInt32("CodigoDispositivo", CodigoDispositivo);
            aSerializer.WriteInt32("CodigoEmpresa", CodigoEmpresa);
            aSerializer.WriteInt32("CodigoInconformPacMan", CodigoInconformPacMan);
            aSerializer.WriteInt32("CodigoJustificativa", CodigoJustificativa);
            aSerializer.WriteInt32("CodigoJustificativaInvalidacao", CodigoJustificativaInvalidacao);
            aSerializer.WriteInt32("CodigoLinha", CodigoLinha);
            aSerializer.WriteInt32("CodigoOperacao", CodigoOperacao);
            aSerializer.WriteUtf8String("CodigoOS", CodigoOS);
            aSerializer.WriteInt32("CodigoRegistroTerminal", CodigoRegistroTerminal);
            aSerializer.WriteInt32("CodigoRegistroTerminalOcorrencia", CodigoRegistroTerminalOcorrencia);
            aSerializer.WriteInt32("CodigoSetorCumprimento", CodigoSetorCumprimento);
            aSerializer.WriteInt32("CodigoVeiculo", CodigoVeiculo);
            aSerializer.WriteDateTime("DataHora", DataHora);
            aSerializer.WriteUtf8String("DescricaoAlarme", DescricaoAlarme);
            aSerializer.WriteUtf8String("Identificador", Identificador);
            aSerializer.WriteInt32("Latitude", Latitude);
            aSerializer.WriteUtf8String("Logradouro", Logradouro);
            aSerializer.WriteInt32("Longitude", Longitude);
            aSerializer.WriteInt32("NivelAcesso", NivelAcesso);
            aSerializer.WriteUtf8String("Observacao", Observacao);
            aSerializer.WriteUtf8String("Operacao", Operacao);
            aSerializer.WriteUtf8String("Placa", Placa);
            aSerializer.WriteInt32("Prioridade", Prioridade);
            aSerializer.WriteInt32("RegraOrigem", RegraOrigem);
            aSerializer.WriteUtf8String("Status", Status);
            aSerializer.WriteInt32("TipoAtraso", TipoAtraso);
            aSerializer.WriteInt32("Velocidade", Velocidade);
         }
      }
   }

   /// <summary>
   /// The activator named by the RemotableAttribute above. CreateInstance returns a new instance
   /// with every member at its default, for ReadComplex to fill.
   /// </summary>
   [RemObjects.SDK.ActivatorAttribute()]
   [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
   public class avisoNovosAlarmesBus_Activator : RemObjects.SDK.TypeActivator {
      public override object CreateInstance() {
         return new avisoNovosAlarmesBus2();
      }
   }
}
