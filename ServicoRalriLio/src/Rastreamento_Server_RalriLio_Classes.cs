// Definitions for Remoting SDK class BusClassesServico
namespace ServicoRalriLio
{
	using System;
	using System.Reflection;

	using RemObjects.SDK;
	using RemObjects.SDK.Types;
	
	/// <summary>
	/// Alarm record streamed as a RemObjects complex type. The Remotable attribute names
	/// avisoNovosAlarmesBus_Activator, which supplies the empty instance that ReadComplex then
	/// fills. The thirty properties are plain get/set wrappers over the private fields with no
	/// validation, so any int, null string or null array goes onto the wire as given. Each property
	/// is virtual, and ReadComplex and WriteComplex go through the properties rather than the
	/// fields, so a subclass override of a property takes part in serialization. Arrays of this
	/// type are the argument of InformarNovosAlarmesBus and one of the lists in
	/// acumulaAtualizacoes.
	/// </summary>
	[Remotable(ActivatorClass = typeof(avisoNovosAlarmesBus_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class avisoNovosAlarmesBus : RemObjects.SDK.Types.ComplexType
	{
		private int __CodigoAlarmeVeiculo;
		private int __CodigoAlarmeEvento;
		private int __CodigoVeiculo;
		private int __CodigoDispositivo;
		private int __CodigoEmpresa;
		private int __CodigoOperacao;
		/// <summary>
		/// Latitude and Longitude are stored and streamed as 32-bit integers, so they travel as
		/// whole numbers; this class performs no conversion on them.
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
		private string[] __Adicionais;
		private int __RegraOrigem;
		private int __CodigoJustificativa;
		private int __CodigoJustificativaInvalidacao;

		/// <summary>
		/// Every property in this class follows this pattern: the getter returns the backing field
		/// and the setter stores the value unchanged.
		/// </summary>
		public virtual int CodigoAlarmeVeiculo
		{
			get
			{
				return __CodigoAlarmeVeiculo;
			}
			
			set
			{
				__CodigoAlarmeVeiculo = value;
			}
		}

		public virtual int CodigoAlarmeEvento
		{
			get
			{
				return __CodigoAlarmeEvento;
			}
			
			set
			{
				__CodigoAlarmeEvento = value;
			}
		}

		public virtual int CodigoVeiculo
		{
			get
			{
				return __CodigoVeiculo;
			}
			
			set
			{
				__CodigoVeiculo = value;
			}
		}

		public virtual int CodigoDispositivo
		{
			get
			{
				return __CodigoDispositivo;
			}
			
			set
			{
				__CodigoDispositivo = value;
			}
		}

		public virtual int CodigoEmpresa
		{
			get
			{
				return __CodigoEmpresa;
			}
			
			set
			{
				__CodigoEmpresa = value;
			}
		}

		public virtual int CodigoOperacao
		{
			get
			{
				return __CodigoOperacao;
			}
			
			set
			{
				__CodigoOperacao = value;
			}
		}

		public virtual int Latitude
		{
			get
			{
				return __Latitude;
			}
			
			set
			{
				__Latitude = value;
			}
		}

		public virtual int Longitude
		{
			get
			{
				return __Longitude;
			}
			
			set
			{
				__Longitude = value;
			}
		}

		public virtual System.DateTime DataHora
		{
			get
			{
				return __DataHora;
			}
			
			set
			{
				__DataHora = value;
			}
		}

		public virtual int Velocidade
		{
			get
			{
				return __Velocidade;
			}
			
			set
			{
				__Velocidade = value;
			}
		}

		/// <summary>
		/// StreamAs UTF8String marks a string for UTF-8 streaming and matches the ReadUtf8String
		/// and WriteUtf8String calls below. A new string property needs both the attribute and
		/// those calls.
		/// </summary>
		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Logradouro
		{
			get
			{
				return __Logradouro;
			}
			
			set
			{
				__Logradouro = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Status
		{
			get
			{
				return __Status;
			}
			
			set
			{
				__Status = value;
			}
		}

		public virtual int NivelAcesso
		{
			get
			{
				return __NivelAcesso;
			}
			
			set
			{
				__NivelAcesso = value;
			}
		}

		public virtual int Prioridade
		{
			get
			{
				return __Prioridade;
			}
			
			set
			{
				__Prioridade = value;
			}
		}

		public virtual int CodigoInconformPacMan
		{
			get
			{
				return __CodigoInconformPacMan;
			}
			
			set
			{
				__CodigoInconformPacMan = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string CodigoOS
		{
			get
			{
				return __CodigoOS;
			}
			
			set
			{
				__CodigoOS = value;
			}
		}

		public virtual int CodigoSetorCumprimento
		{
			get
			{
				return __CodigoSetorCumprimento;
			}
			
			set
			{
				__CodigoSetorCumprimento = value;
			}
		}

		public virtual int TipoAtraso
		{
			get
			{
				return __TipoAtraso;
			}
			
			set
			{
				__TipoAtraso = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Identificador
		{
			get
			{
				return __Identificador;
			}
			
			set
			{
				__Identificador = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Placa
		{
			get
			{
				return __Placa;
			}
			
			set
			{
				__Placa = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string DescricaoAlarme
		{
			get
			{
				return __DescricaoAlarme;
			}
			
			set
			{
				__DescricaoAlarme = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Operacao
		{
			get
			{
				return __Operacao;
			}
			
			set
			{
				__Operacao = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string Observacao
		{
			get
			{
				return __Observacao;
			}
			
			set
			{
				__Observacao = value;
			}
		}

		public virtual int CodigoLinha
		{
			get
			{
				return __CodigoLinha;
			}
			
			set
			{
				__CodigoLinha = value;
			}
		}

		public virtual int CodigoRegistroTerminal
		{
			get
			{
				return __CodigoRegistroTerminal;
			}
			
			set
			{
				__CodigoRegistroTerminal = value;
			}
		}

		public virtual int CodigoRegistroTerminalOcorrencia
		{
			get
			{
				return __CodigoRegistroTerminalOcorrencia;
			}
			
			set
			{
				__CodigoRegistroTerminalOcorrencia = value;
			}
		}

		/// <summary>
		/// On the string array, the attribute applies to each element. The serializer calls also
		/// pass UTF8String explicitly, along with typeof(string[]), so the reader builds an array
		/// of strings.
		/// </summary>
		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string[] Adicionais
		{
			get
			{
				return __Adicionais;
			}
			
			set
			{
				__Adicionais = value;
			}
		}

		public virtual int RegraOrigem
		{
			get
			{
				return __RegraOrigem;
			}
			
			set
			{
				__RegraOrigem = value;
			}
		}

		public virtual int CodigoJustificativa
		{
			get
			{
				return __CodigoJustificativa;
			}
			
			set
			{
				__CodigoJustificativa = value;
			}
		}

		public virtual int CodigoJustificativaInvalidacao
		{
			get
			{
				return __CodigoJustificativaInvalidacao;
			}
			
			set
			{
				__CodigoJustificativaInvalidacao = value;
			}
		}

		/// <summary>
		/// The serializer decides the field order. With RecordStrictOrder, values are read in
		/// declaration order; otherwise they are read in alphabetical order of the field names,
		/// ignoring case. Each branch must match the same branch of WriteComplex call for call,
		/// with the same names and the same typed reader for each field, or a peer reads values
		/// under the wrong field.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				CodigoAlarmeVeiculo = aSerializer.ReadInt32("CodigoAlarmeVeiculo");
				CodigoAlarmeEvento = aSerializer.ReadInt32("CodigoAlarmeEvento");
				CodigoVeiculo = aSerializer.ReadInt32("CodigoVeiculo");
				CodigoDispositivo = aSerializer.ReadInt32("CodigoDispositivo");
				CodigoEmpresa = aSerializer.ReadInt32("CodigoEmpresa");
				CodigoOperacao = aSerializer.ReadInt32("CodigoOperacao");
				Latitude = aSerializer.ReadInt32("Latitude");
				Longitude = aSerializer.ReadInt32("Longitude");
				DataHora = aSerializer.ReadDateTime("DataHora");
				Velocidade = aSerializer.ReadInt32("Velocidade");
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
				// Adicionais is the only field read through the generic Read; the result is cast
				// back to string[].
				Adicionais = (string[])aSerializer.Read("Adicionais", typeof(string[]), RemObjects.SDK.StreamingFormat.UTF8String);
				RegraOrigem = aSerializer.ReadInt32("RegraOrigem");
				CodigoJustificativa = aSerializer.ReadInt32("CodigoJustificativa");
				CodigoJustificativaInvalidacao = aSerializer.ReadInt32("CodigoJustificativaInvalidacao");
			}
			else
			{
				// In this alphabetical branch, case is ignored. For example, CodigoOperacao comes
				// before CodigoOS because 'p' sorts before 's', although an ordinal comparison
				// would put the capital 'S' first. A new field goes into this list at its sorted
				// place and into the strict list at its declaration place.
				Adicionais = (string[])aSerializer.Read("Adicionais", typeof(string[]), RemObjects.SDK.StreamingFormat.UTF8String);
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
		/// Mirror of ReadComplex: the same two orders, with WriteInt32 for ints, WriteDateTime for
		/// DataHora, WriteUtf8String for strings and the generic Write for the array.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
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
				// A null Adicionais is handed to the serializer unchanged; this class does not
				// substitute an empty array.
				aSerializer.Write("Adicionais", Adicionais, typeof(string[]), RemObjects.SDK.StreamingFormat.UTF8String);
				aSerializer.WriteInt32("RegraOrigem", RegraOrigem);
				aSerializer.WriteInt32("CodigoJustificativa", CodigoJustificativa);
				aSerializer.WriteInt32("CodigoJustificativaInvalidacao", CodigoJustificativaInvalidacao);
			}
			else
			{
				aSerializer.Write("Adicionais", Adicionais, typeof(string[]), RemObjects.SDK.StreamingFormat.UTF8String);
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
	/// Activator named by the Remotable attribute above. CreateInstance returns a fresh object with
	/// default field values (zeros, nulls and default DateTime), which ReadComplex then overwrites
	/// field by field.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class avisoNovosAlarmesBus_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new avisoNovosAlarmesBus();
		}
	}

	/// <summary>
	/// Three DateTime values streamed as one complex type, each behind a plain virtual property. No
	/// ordering or range check ties them together.
	/// </summary>
	[Remotable(ActivatorClass = typeof(toleranciasTempo_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class toleranciasTempo : RemObjects.SDK.Types.ComplexType
	{
		private DateTime __Atraso;
		private DateTime __Adiantamento;
		private DateTime __Permanencia;

		public virtual System.DateTime Atraso
		{
			get
			{
				return __Atraso;
			}
			
			set
			{
				__Atraso = value;
			}
		}

		public virtual System.DateTime Adiantamento
		{
			get
			{
				return __Adiantamento;
			}
			
			set
			{
				__Adiantamento = value;
			}
		}

		public virtual System.DateTime Permanencia
		{
			get
			{
				return __Permanencia;
			}
			
			set
			{
				__Permanencia = value;
			}
		}

		/// <summary>
		/// Strict order is declaration order: Atraso, Adiantamento, Permanencia. The other order is
		/// alphabetical, so Adiantamento moves ahead of Atraso ("Ad" sorts before "At") and
		/// Permanencia stays last.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				Atraso = aSerializer.ReadDateTime("Atraso");
				Adiantamento = aSerializer.ReadDateTime("Adiantamento");
				Permanencia = aSerializer.ReadDateTime("Permanencia");
			}
			else
			{
				Adiantamento = aSerializer.ReadDateTime("Adiantamento");
				Atraso = aSerializer.ReadDateTime("Atraso");
				Permanencia = aSerializer.ReadDateTime("Permanencia");
			}
		}

		/// <summary>
		/// Writes in the same two orders as ReadComplex. Changing one method without the other
		/// breaks round trips between peers.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteDateTime("Atraso", Atraso);
				aSerializer.WriteDateTime("Adiantamento", Adiantamento);
				aSerializer.WriteDateTime("Permanencia", Permanencia);
			}
			else
			{
				aSerializer.WriteDateTime("Adiantamento", Adiantamento);
				aSerializer.WriteDateTime("Atraso", Atraso);
				aSerializer.WriteDateTime("Permanencia", Permanencia);
			}
		}
	}

	/// <summary>
	/// Supplies the empty toleranciasTempo that ReadComplex fills.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class toleranciasTempo_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new toleranciasTempo();
		}
	}

	/// <summary>
	/// Five-field record that pairs three integer codes with a vehicle identifier string and a
	/// start DateTime. The properties are plain and virtual, with no checks.
	/// </summary>
	[Remotable(ActivatorClass = typeof(veiculosLinhasTabelas_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class veiculosLinhasTabelas : RemObjects.SDK.Types.ComplexType
	{
		private int __codigo;
		private int __codigoLinhaTabela;
		private int __codigoVeiculo;
		private string __identificadorVeiculo;
		private DateTime __dataHoraInicio;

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

		public virtual int codigoLinhaTabela
		{
			get
			{
				return __codigoLinhaTabela;
			}
			
			set
			{
				__codigoLinhaTabela = value;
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
		/// identificadorVeiculo is the only UTF-8 string in this record, matching its
		/// ReadUtf8String and WriteUtf8String calls.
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

		/// <summary>
		/// The two orders differ only in the last two fields. Declaration order ends
		/// identificadorVeiculo, dataHoraInicio, while alphabetical order ends dataHoraInicio,
		/// identificadorVeiculo, since 'd' sorts before 'i'. The three int fields are already
		/// alphabetical in declaration order, so they lead in both branches.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
				codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
				identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
				dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
			}
			else
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
				codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
				dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
				identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
			}
		}

		/// <summary>
		/// Same two orders as ReadComplex, including the swap of the last two fields in the
		/// non-strict branch.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
				aSerializer.WriteInt32("codigoVeiculo", codigoVeiculo);
				aSerializer.WriteUtf8String("identificadorVeiculo", identificadorVeiculo);
				aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
			}
			else
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
				aSerializer.WriteInt32("codigoVeiculo", codigoVeiculo);
				aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
				aSerializer.WriteUtf8String("identificadorVeiculo", identificadorVeiculo);
			}
		}
	}

	/// <summary>
	/// Supplies the empty veiculosLinhasTabelas that ReadComplex fills.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class veiculosLinhasTabelas_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new veiculosLinhasTabelas();
		}
	}

	/// <summary>
	/// Container for three arrays and a flag. The element types are the ones AtualizarHistorico,
	/// AtualizarTabelasLinhas and InformarNovosAlarmesBus send one call at a time, and the flag
	/// shares its name with InformarLinhasTabelas_Del_Add, which takes no arguments. Nothing in
	/// this class fills or sends it; it only defines a shape both ends can stream.
	/// </summary>
	[Remotable(ActivatorClass = typeof(acumulaAtualizacoes_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class acumulaAtualizacoes : RemObjects.SDK.Types.ComplexType
	{
		private linhasHistoricoAtualizacao[] __listaHistorico;
		private linhaTabelaAtualizacao[] __listaLinhasTabelas;
		private avisoNovosAlarmesBus[] __listaAlarmesBus;
		private bool __linhasTabelas_Del_Add;

		public virtual linhasHistoricoAtualizacao[] listaHistorico
		{
			get
			{
				return __listaHistorico;
			}
			
			set
			{
				__listaHistorico = value;
			}
		}

		public virtual linhaTabelaAtualizacao[] listaLinhasTabelas
		{
			get
			{
				return __listaLinhasTabelas;
			}
			
			set
			{
				__listaLinhasTabelas = value;
			}
		}

		public virtual avisoNovosAlarmesBus[] listaAlarmesBus
		{
			get
			{
				return __listaAlarmesBus;
			}
			
			set
			{
				__listaAlarmesBus = value;
			}
		}

		public virtual bool linhasTabelas_Del_Add
		{
			get
			{
				return __linhasTabelas_Del_Add;
			}
			
			set
			{
				__linhasTabelas_Del_Add = value;
			}
		}

		/// <summary>
		/// Arrays are read with the generic Read in Native format, so each element is streamed as
		/// its complex type, and the result is cast back to the element-array type. The strict
		/// branch keeps declaration order, with the flag last.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				listaHistorico = (linhasHistoricoAtualizacao[])aSerializer.Read("listaHistorico", typeof(linhasHistoricoAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
				listaLinhasTabelas = (linhaTabelaAtualizacao[])aSerializer.Read("listaLinhasTabelas", typeof(linhaTabelaAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
				listaAlarmesBus = (avisoNovosAlarmesBus[])aSerializer.Read("listaAlarmesBus", typeof(avisoNovosAlarmesBus[]), RemObjects.SDK.StreamingFormat.Native);
				linhasTabelas_Del_Add = aSerializer.ReadBoolean("linhasTabelas_Del_Add");
			}
			else
			{
				// Alphabetical order puts the flag first, because "linhas" sorts before "lista"
				// ('n' before 's'). The lists follow as listaAlarmesBus, listaHistorico,
				// listaLinhasTabelas, by the letter after "lista".
				linhasTabelas_Del_Add = aSerializer.ReadBoolean("linhasTabelas_Del_Add");
				listaAlarmesBus = (avisoNovosAlarmesBus[])aSerializer.Read("listaAlarmesBus", typeof(avisoNovosAlarmesBus[]), RemObjects.SDK.StreamingFormat.Native);
				listaHistorico = (linhasHistoricoAtualizacao[])aSerializer.Read("listaHistorico", typeof(linhasHistoricoAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
				listaLinhasTabelas = (linhaTabelaAtualizacao[])aSerializer.Read("listaLinhasTabelas", typeof(linhaTabelaAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
			}
		}

		/// <summary>
		/// Mirror of ReadComplex with the same two orders. A null list property is passed to Write
		/// unchanged, so how a peer sees it depends on the serializer, not on this class.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.Write("listaHistorico", listaHistorico, typeof(linhasHistoricoAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
				aSerializer.Write("listaLinhasTabelas", listaLinhasTabelas, typeof(linhaTabelaAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
				aSerializer.Write("listaAlarmesBus", listaAlarmesBus, typeof(avisoNovosAlarmesBus[]), RemObjects.SDK.StreamingFormat.Native);
				aSerializer.WriteBoolean("linhasTabelas_Del_Add", linhasTabelas_Del_Add);
			}
			else
			{
				aSerializer.WriteBoolean("linhasTabelas_Del_Add", linhasTabelas_Del_Add);
				aSerializer.Write("listaAlarmesBus", listaAlarmesBus, typeof(avisoNovosAlarmesBus[]), RemObjects.SDK.StreamingFormat.Native);
				aSerializer.Write("listaHistorico", listaHistorico, typeof(linhasHistoricoAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
				aSerializer.Write("listaLinhasTabelas", listaLinhasTabelas, typeof(linhaTabelaAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
			}
		}
	}

	/// <summary>
	/// Supplies the empty acumulaAtualizacoes that ReadComplex fills, leaving all three lists null
	/// and the flag false until then.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class acumulaAtualizacoes_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new acumulaAtualizacoes();
		}
	}
}
