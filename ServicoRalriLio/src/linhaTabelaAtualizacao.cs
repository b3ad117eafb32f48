namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// The changed state of one schedule, as pushed through the bus: its times, trip counts, vehicle
	/// and the terminal stops in linhasTerminaisAtualizacao.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhaTabelaAtualizacao_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhaTabelaAtualizacao : RemObjects.SDK.Types.ComplexType
	{
		/// <summary>
		/// The keys passed to the serializer below are string literals, not taken from these names.
		/// Renaming a property leaves its key on the wire unchanged, and changing a key breaks any
		/// peer that still uses the old one.
		/// </summary>
		private int __codigo;
		private int __codigoVeiculo;
		private string __identificadorVeiculo;
		private int __codigoLinha;
		private string __identificadorLinha;
		private string __identificadorTabela;
		private string __identificadorJornada;
		private string __descricaoLinha;
		/// <summary>
		/// A DateTime that is never set is streamed as default(DateTime). This type has no separate
		/// marker for an absent time.
		/// </summary>
		private System.DateTime __dataExecucao;
		private System.DateTime __dataHoraAtivacao;
		private int __codigoTerminalVigente;
		private int __codigoTerminalProximo;
		private System.DateTime __dataHoraInicio;
		/// <summary>
		/// The trip counts are doubles, so they can hold fractional values and are compared as
		/// floating point by whoever reads them.
		/// </summary>
		private double __viagens;
		private string __tipoVeiculo;
		/// <summary>
		/// This is the only nested collection in the type. It goes through the generic Read/Write
		/// with StreamingFormat.Default, and its element type does its own streaming.
		/// </summary>
		private linhasTerminaisAtualizacao[] __linhasTerminaisAtualizacao;
		private System.DateTime __dataHoraFimRealizado;
		private System.DateTime __DataHoraInsercao;
		private System.Guid __LinhaTabelaGuid;
		private double __viagensPrevistaReal;
		private double __viagensRealizada;
		private bool __PainelInfoDentroTerminal;
		private int __PainelInfoDentroTerminalCodigo;

		public virtual int codigo
		{
			get
			{
				return __codigo;
			}
			
			set
			{
				__codigo = value;
			}
		}

		public virtual int codigoVeiculo
		{
			get
			{
				return __codigoVeiculo;
			}
			
			set
			{
				__codigoVeiculo = value;
			}
		}

		/// <summary>
		/// The StreamAs UTF8String attribute on each string property has to stay in step with the
		/// ReadUtf8String/WriteUtf8String calls used for that property.
		/// </summary>
		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificadorVeiculo
		{
			get
			{
				return __identificadorVeiculo;
			}
			
			set
			{
				__identificadorVeiculo = value;
			}
		}

		public virtual int codigoLinha
		{
			get
			{
				return __codigoLinha;
			}
			
			set
			{
				__codigoLinha = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificadorLinha
		{
			get
			{
				return __identificadorLinha;
			}
			
			set
			{
				__identificadorLinha = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificadorTabela
		{
			get
			{
				return __identificadorTabela;
			}
			
			set
			{
				__identificadorTabela = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string identificadorJornada
		{
			get
			{
				return __identificadorJornada;
			}
			
			set
			{
				__identificadorJornada = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string descricaoLinha
		{
			get
			{
				return __descricaoLinha;
			}
			
			set
			{
				__descricaoLinha = value;
			}
		}

		public virtual System.DateTime dataExecucao
		{
			get
			{
				return __dataExecucao;
			}
			
			set
			{
				__dataExecucao = value;
			}
		}

		public virtual System.DateTime dataHoraAtivacao
		{
			get
			{
				return __dataHoraAtivacao;
			}
			
			set
			{
				__dataHoraAtivacao = value;
			}
		}

		public virtual int codigoTerminalVigente
		{
			get
			{
				return __codigoTerminalVigente;
			}
			
			set
			{
				__codigoTerminalVigente = value;
			}
		}

		public virtual int codigoTerminalProximo
		{
			get
			{
				return __codigoTerminalProximo;
			}
			
			set
			{
				__codigoTerminalProximo = value;
			}
		}

		public virtual System.DateTime dataHoraInicio
		{
			get
			{
				return __dataHoraInicio;
			}
			
			set
			{
				__dataHoraInicio = value;
			}
		}

		public virtual double viagens
		{
			get
			{
				return __viagens;
			}
			
			set
			{
				__viagens = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string tipoVeiculo
		{
			get
			{
				return __tipoVeiculo;
			}
			
			set
			{
				__tipoVeiculo = value;
			}
		}

		public virtual linhasTerminaisAtualizacao[] linhasTerminaisAtualizacao
		{
			get
			{
				return __linhasTerminaisAtualizacao;
			}
			
			set
			{
				__linhasTerminaisAtualizacao = value;
			}
		}

		public virtual System.DateTime dataHoraFimRealizado
		{
			get
			{
				return __dataHoraFimRealizado;
			}
			
			set
			{
				__dataHoraFimRealizado = value;
			}
		}

		public virtual System.DateTime DataHoraInsercao
		{
			get
			{
				return __DataHoraInsercao;
			}
			
			set
			{
				__DataHoraInsercao = value;
			}
		}

		public virtual System.Guid LinhaTabelaGuid
		{
			get
			{
				return __LinhaTabelaGuid;
			}
			
			set
			{
				__LinhaTabelaGuid = value;
			}
		}

		public virtual double viagensPrevistaReal
		{
			get
			{
				return __viagensPrevistaReal;
			}
			
			set
			{
				__viagensPrevistaReal = value;
			}
		}

		public virtual double viagensRealizada
		{
			get
			{
				return __viagensRealizada;
			}
			
			set
			{
				__viagensRealizada = value;
			}
		}

		public virtual bool PainelInfoDentroTerminal
		{
			get
			{
				return __PainelInfoDentroTerminal;
			}
			
			set
			{
				__PainelInfoDentroTerminal = value;
			}
		}

		public virtual int PainelInfoDentroTerminalCodigo
		{
			get
			{
				return __PainelInfoDentroTerminalCodigo;
			}
			
			set
			{
				__PainelInfoDentroTerminalCodigo = value;
			}
		}

		/// <summary>
		/// Reads back exactly the fields that WriteComplex writes, in the same order within the
		/// matching branch. If one field is dropped or moved, every field after it is read from the
		/// wrong position.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			// With RecordStrictOrder, fields follow declaration order. Otherwise they follow name
			// order, compared without regard to case.
			if (aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
				identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
				codigoLinha = aSerializer.ReadInt32("codigoLinha");
				identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
				identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
				identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
				descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
				dataExecucao = aSerializer.ReadDateTime("dataExecucao");
				dataHoraAtivacao = aSerializer.ReadDateTime("dataHoraAtivacao");
				codigoTerminalVigente = aSerializer.ReadInt32("codigoTerminalVigente");
				codigoTerminalProximo = aSerializer.ReadInt32("codigoTerminalProximo");
				dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
				viagens = aSerializer.ReadDouble("viagens");
				tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
				// The cast assumes the stream yields an array of exactly this element type.
				linhasTerminaisAtualizacao = (linhasTerminaisAtualizacao[])aSerializer.Read("linhasTerminaisAtualizacao", typeof(linhasTerminaisAtualizacao[]), RemObjects.SDK.StreamingFormat.Default);
				dataHoraFimRealizado = aSerializer.ReadDateTime("dataHoraFimRealizado");
				DataHoraInsercao = aSerializer.ReadDateTime("DataHoraInsercao");
				LinhaTabelaGuid = aSerializer.ReadGuid("LinhaTabelaGuid");
				viagensPrevistaReal = aSerializer.ReadDouble("viagensPrevistaReal");
				viagensRealizada = aSerializer.ReadDouble("viagensRealizada");
				PainelInfoDentroTerminal = aSerializer.ReadBoolean("PainelInfoDentroTerminal");
				PainelInfoDentroTerminalCodigo = aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo");
			}
			else
			{
				// The name order ignores case. For example, "dataHoraInicio" comes before
				// "DataHoraInsercao" because "inicio" sorts before "insercao", and
				// "PainelInfoDentroTerminal" falls between "LinhaTabelaGuid" and "tipoVeiculo". A
				// new field has to go into its sorted slot here and in WriteComplex.
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinha = aSerializer.ReadInt32("codigoLinha");
				codigoTerminalProximo = aSerializer.ReadInt32("codigoTerminalProximo");
				codigoTerminalVigente = aSerializer.ReadInt32("codigoTerminalVigente");
				codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
				dataExecucao = aSerializer.ReadDateTime("dataExecucao");
				dataHoraAtivacao = aSerializer.ReadDateTime("dataHoraAtivacao");
				dataHoraFimRealizado = aSerializer.ReadDateTime("dataHoraFimRealizado");
				dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
				DataHoraInsercao = aSerializer.ReadDateTime("DataHoraInsercao");
				descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
				identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
				identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
				identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
				identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
				linhasTerminaisAtualizacao = (linhasTerminaisAtualizacao[])aSerializer.Read("linhasTerminaisAtualizacao", typeof(linhasTerminaisAtualizacao[]), RemObjects.SDK.StreamingFormat.Default);
				LinhaTabelaGuid = aSerializer.ReadGuid("LinhaTabelaGuid");
				PainelInfoDentroTerminal = aSerializer.ReadBoolean("PainelInfoDentroTerminal");
				PainelInfoDentroTerminalCodigo = aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo");
				tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
				viagens = aSerializer.ReadDouble("viagens");
				viagensPrevistaReal = aSerializer.ReadDouble("viagensPrevistaReal");
				viagensRealizada = aSerializer.ReadDouble("viagensRealizada");
			}
		}

		/// <summary>
		/// Mirror of ReadComplex. A field added, removed or reordered here needs the same change in
		/// the matching ReadComplex branch, for both orders.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			// The serializer decides which branch runs, not this type, so both branches must
			// always list every field.
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoVeiculo", codigoVeiculo);
				aSerializer.WriteUtf8String("identificadorVeiculo", identificadorVeiculo);
				aSerializer.WriteInt32("codigoLinha", codigoLinha);
				aSerializer.WriteUtf8String("identificadorLinha", identificadorLinha);
				aSerializer.WriteUtf8String("identificadorTabela", identificadorTabela);
				aSerializer.WriteUtf8String("identificadorJornada", identificadorJornada);
				aSerializer.WriteUtf8String("descricaoLinha", descricaoLinha);
				aSerializer.WriteDateTime("dataExecucao", dataExecucao);
				aSerializer.WriteDateTime("dataHoraAtivacao", dataHoraAtivacao);
				aSerializer.WriteInt32("codigoTerminalVigente", codigoTerminalVigente);
				aSerializer.WriteInt32("codigoTerminalProximo", codigoTerminalProximo);
				aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
				aSerializer.WriteDouble("viagens", viagens);
				aSerializer.WriteUtf8String("tipoVeiculo", tipoVeiculo);
				aSerializer.Write("linhasTerminaisAtualizacao", linhasTerminaisAtualizacao, typeof(linhasTerminaisAtualizacao[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteDateTime("dataHoraFimRealizado", dataHoraFimRealizado);
				aSerializer.WriteDateTime("DataHoraInsercao", DataHoraInsercao);
				aSerializer.WriteGuid("LinhaTabelaGuid", LinhaTabelaGuid);
				aSerializer.WriteDouble("viagensPrevistaReal", viagensPrevistaReal);
				aSerializer.WriteDouble("viagensRealizada", viagensRealizada);
				aSerializer.WriteBoolean("PainelInfoDentroTerminal", PainelInfoDentroTerminal);
				aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", PainelInfoDentroTerminalCodigo);
			}
			else
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinha", codigoLinha);
				aSerializer.WriteInt32("codigoTerminalProximo", codigoTerminalProximo);
				aSerializer.WriteInt32("codigoTerminalVigente", codigoTerminalVigente);
				aSerializer.WriteInt32("codigoVeiculo", codigoVeiculo);
				aSerializer.WriteDateTime("dataExecucao", dataExecucao);
				aSerializer.WriteDateTime("dataHoraAtivacao", dataHoraAtivacao);
				aSerializer.WriteDateTime("dataHoraFimRealizado", dataHoraFimRealizado);
				aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
				aSerializer.WriteDateTime("DataHoraInsercao", DataHoraInsercao);
				aSerializer.WriteUtf8String("descricaoLinha", descricaoLinha);
				aSerializer.WriteUtf8String("identificadorJornada", identificadorJornada);
				aSerializer.WriteUtf8String("identificadorLinha", identificadorLinha);
				aSerializer.WriteUtf8String("identificadorTabela", identificadorTabela);
				aSerializer.WriteUtf8String("identificadorVeiculo", identificadorVeiculo);
				aSerializer.Write("linhasTerminaisAtualizacao", linhasTerminaisAtualizacao, typeof(linhasTerminaisAtualizacao[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteGuid("LinhaTabelaGuid", LinhaTabelaGuid);
				aSerializer.WriteBoolean("PainelInfoDentroTerminal", PainelInfoDentroTerminal);
				aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", PainelInfoDentroTerminalCodigo);
				aSerializer.WriteUtf8String("tipoVeiculo", tipoVeiculo);
				aSerializer.WriteDouble("viagens", viagens);
				aSerializer.WriteDouble("viagensPrevistaReal", viagensPrevistaReal);
				aSerializer.WriteDouble("viagensRealizada", viagensRealizada);
			}
		}
	}

	/// <summary>
	/// The Remotable attribute on linhaTabelaAtualizacao names this class as its activator.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhaTabelaAtualizacao_Activator : RemObjects.SDK.TypeActivator
	{
		/// <summary>
		/// Returns an empty instance in which every property keeps its default until ReadComplex
		/// fills it.
		/// </summary>
		public override object CreateInstance()
		{
			return new linhaTabelaAtualizacao();
		}
	}
}
