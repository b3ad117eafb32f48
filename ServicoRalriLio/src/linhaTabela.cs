namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// One duty schedule (trip sheet) as the bus server sends it from carregarLinhasTabelas: the line
	/// and table it runs, its times and trip counts, its terminal stops, crew, vehicles and the last
	/// position in linhasHistorico.
	/// </summary>
	[Remotable(ActivatorClass = typeof(linhaTabela_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class linhaTabela : RemObjects.SDK.Types.ComplexType
	{
		/// <summary>
		/// Each of these 25 fields is streamed under the name passed in ReadComplex and
		/// WriteComplex. Those names must stay exactly as the peer expects, case included:
		/// DataHoraInsercao and LinhaTabelaGuid keep their capitals.
		/// </summary>
		private int __codigo;
		private int __codigoLinha;
		private string __identificadorLinha;
		private string __identificadorTabela;
		private string __identificadorJornada;
		private string __descricaoLinha;
		/// <summary>
		/// DateTime fields are value types: one never set streams as DateTime.MinValue, not as
		/// null.
		/// </summary>
		private System.DateTime __dataExecucao;
		private System.DateTime __dataHoraAtivacao;
		private int __codigoTerminalVigente;
		private int __codigoTerminalProximo;
		private System.DateTime __dataHoraInicio;
		/// <summary>
		/// Trip counts are doubles, so fractional counts travel unchanged.
		/// </summary>
		private double __viagens;
		private string __tipoVeiculo;
		/// <summary>
		/// Array fields start null and stay null until read or assigned.
		/// </summary>
		private linhasTerminais[] __linhasTerminais;
		private linhasHistorico[] __linhasHistorico;
		private System.DateTime __dataHoraFimRealizado;
		private linhasMotorista[] __motoristas;
		private linhasCobradores[] __cobradores;
		private System.DateTime __DataHoraInsercao;
		/// <summary>
		/// An unset Guid streams as Guid.Empty.
		/// </summary>
		private System.Guid __LinhaTabelaGuid;
		private veiculosLinhasTabelas[] __ListaVeiculos;
		private double __viagensPrevistaReal;
		private double __viagensRealizada;
		private bool __PainelInfoDentroTerminal;
		private int __PainelInfoDentroTerminalCodigo;

		/// <summary>
		/// Properties only pass values through, with no checks, so they hold exactly what was sent
		/// or assigned.
		/// </summary>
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

		/// <summary>
		/// The UTF8String format here must agree with the ReadUtf8String and WriteUtf8String calls
		/// used for this field below; the same holds for every string field.
		/// </summary>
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

		public virtual linhasTerminais[] linhasTerminais
		{
			get
			{
				return __linhasTerminais;
			}
			
			set
			{
				__linhasTerminais = value;
			}
		}

		public virtual linhasHistorico[] linhasHistorico
		{
			get
			{
				return __linhasHistorico;
			}
			
			set
			{
				__linhasHistorico = value;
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

		public virtual linhasMotorista[] motoristas
		{
			get
			{
				return __motoristas;
			}
			
			set
			{
				__motoristas = value;
			}
		}

		public virtual linhasCobradores[] cobradores
		{
			get
			{
				return __cobradores;
			}
			
			set
			{
				__cobradores = value;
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

		public virtual veiculosLinhasTabelas[] ListaVeiculos
		{
			get
			{
				return __ListaVeiculos;
			}
			
			set
			{
				__ListaVeiculos = value;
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
		/// Two layouts. With RecordStrictOrder, fields are read in declaration order; otherwise
		/// they are read in alphabetical order by name, ignoring case. Each branch must match the
		/// same branch of WriteComplex, or values land in the wrong properties.
		/// </summary>
		public override void ReadComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				// Declaration order starts here: field 1 of 25, codigo.
				codigo = aSerializer.ReadInt32("codigo");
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
				linhasTerminais = (linhasTerminais[])aSerializer.Read("linhasTerminais", typeof(linhasTerminais[]), RemObjects.SDK.StreamingFormat.Default);
				linhasHistorico = (linhasHistorico[])aSerializer.Read("linhasHistorico", typeof(linhasHistorico[]), RemObjects.SDK.StreamingFormat.Default);
				dataHoraFimRealizado = aSerializer.ReadDateTime("dataHoraFimRealizado");
				motoristas = (linhasMotorista[])aSerializer.Read("motoristas", typeof(linhasMotorista[]), RemObjects.SDK.StreamingFormat.Default);
				cobradores = (linhasCobradores[])aSerializer.Read("cobradores", typeof(linhasCobradores[]), RemObjects.SDK.StreamingFormat.Default);
				DataHoraInsercao = aSerializer.ReadDateTime("DataHoraInsercao");
				LinhaTabelaGuid = aSerializer.ReadGuid("LinhaTabelaGuid");
				ListaVeiculos = (veiculosLinhasTabelas[])aSerializer.Read("ListaVeiculos", typeof(veiculosLinhasTabelas[]), RemObjects.SDK.StreamingFormat.Default);
				viagensPrevistaReal = aSerializer.ReadDouble("viagensPrevistaReal");
				viagensRealizada = aSerializer.ReadDouble("viagensRealizada");
				PainelInfoDentroTerminal = aSerializer.ReadBoolean("PainelInfoDentroTerminal");
				// Last of the 25 fields in declaration order.
				PainelInfoDentroTerminalCodigo = aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo");
			}
			else
			{
				// Alphabetical, ignoring case: "cobradores" comes before "codigo" because b < d.
				// "DataHoraInsercao" follows "dataHoraInicio" because i < s after "datahorain".
				// "linhasHistorico" and "linhasTerminais" precede "LinhaTabelaGuid" because s < t.
				cobradores = (linhasCobradores[])aSerializer.Read("cobradores", typeof(linhasCobradores[]), RemObjects.SDK.StreamingFormat.Default);
				codigo = aSerializer.ReadInt32("codigo");
				codigoLinha = aSerializer.ReadInt32("codigoLinha");
				codigoTerminalProximo = aSerializer.ReadInt32("codigoTerminalProximo");
				codigoTerminalVigente = aSerializer.ReadInt32("codigoTerminalVigente");
				dataExecucao = aSerializer.ReadDateTime("dataExecucao");
				dataHoraAtivacao = aSerializer.ReadDateTime("dataHoraAtivacao");
				dataHoraFimRealizado = aSerializer.ReadDateTime("dataHoraFimRealizado");
				dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
				DataHoraInsercao = aSerializer.ReadDateTime("DataHoraInsercao");
				descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
				identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
				identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
				identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
				linhasHistorico = (linhasHistorico[])aSerializer.Read("linhasHistorico", typeof(linhasHistorico[]), RemObjects.SDK.StreamingFormat.Default);
				linhasTerminais = (linhasTerminais[])aSerializer.Read("linhasTerminais", typeof(linhasTerminais[]), RemObjects.SDK.StreamingFormat.Default);
				LinhaTabelaGuid = aSerializer.ReadGuid("LinhaTabelaGuid");
				ListaVeiculos = (veiculosLinhasTabelas[])aSerializer.Read("ListaVeiculos", typeof(veiculosLinhasTabelas[]), RemObjects.SDK.StreamingFormat.Default);
				motoristas = (linhasMotorista[])aSerializer.Read("motoristas", typeof(linhasMotorista[]), RemObjects.SDK.StreamingFormat.Default);
				PainelInfoDentroTerminal = aSerializer.ReadBoolean("PainelInfoDentroTerminal");
				PainelInfoDentroTerminalCodigo = aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo");
				tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
				viagens = aSerializer.ReadDouble("viagens");
				viagensPrevistaReal = aSerializer.ReadDouble("viagensPrevistaReal");
				viagensRealizada = aSerializer.ReadDouble("viagensRealizada");
			}
		}

		/// <summary>
		/// Same two layouts as ReadComplex. A new field goes into both branches of both methods: at
		/// its declaration position in the strict branch and at its alphabetical position in the
		/// other.
		/// </summary>
		public override void WriteComplex(Serializer aSerializer)
		{
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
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
				aSerializer.Write("linhasTerminais", linhasTerminais, typeof(linhasTerminais[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.Write("linhasHistorico", linhasHistorico, typeof(linhasHistorico[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteDateTime("dataHoraFimRealizado", dataHoraFimRealizado);
				aSerializer.Write("motoristas", motoristas, typeof(linhasMotorista[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.Write("cobradores", cobradores, typeof(linhasCobradores[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteDateTime("DataHoraInsercao", DataHoraInsercao);
				aSerializer.WriteGuid("LinhaTabelaGuid", LinhaTabelaGuid);
				aSerializer.Write("ListaVeiculos", ListaVeiculos, typeof(veiculosLinhasTabelas[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteDouble("viagensPrevistaReal", viagensPrevistaReal);
				aSerializer.WriteDouble("viagensRealizada", viagensRealizada);
				aSerializer.WriteBoolean("PainelInfoDentroTerminal", PainelInfoDentroTerminal);
				aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", PainelInfoDentroTerminalCodigo);
			}
			else
			{
				// Alphabetical order, ignoring case, mirroring the non-strict branch of
				// ReadComplex entry for entry.
				aSerializer.Write("cobradores", cobradores, typeof(linhasCobradores[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoLinha", codigoLinha);
				aSerializer.WriteInt32("codigoTerminalProximo", codigoTerminalProximo);
				aSerializer.WriteInt32("codigoTerminalVigente", codigoTerminalVigente);
				aSerializer.WriteDateTime("dataExecucao", dataExecucao);
				aSerializer.WriteDateTime("dataHoraAtivacao", dataHoraAtivacao);
				aSerializer.WriteDateTime("dataHoraFimRealizado", dataHoraFimRealizado);
				aSerializer.WriteDateTime("dataHoraInicio", dataHoraInicio);
				aSerializer.WriteDateTime("DataHoraInsercao", DataHoraInsercao);
				aSerializer.WriteUtf8String("descricaoLinha", descricaoLinha);
				aSerializer.WriteUtf8String("identificadorJornada", identificadorJornada);
				aSerializer.WriteUtf8String("identificadorLinha", identificadorLinha);
				aSerializer.WriteUtf8String("identificadorTabela", identificadorTabela);
				aSerializer.Write("linhasHistorico", linhasHistorico, typeof(linhasHistorico[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.Write("linhasTerminais", linhasTerminais, typeof(linhasTerminais[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.WriteGuid("LinhaTabelaGuid", LinhaTabelaGuid);
				aSerializer.Write("ListaVeiculos", ListaVeiculos, typeof(veiculosLinhasTabelas[]), RemObjects.SDK.StreamingFormat.Default);
				aSerializer.Write("motoristas", motoristas, typeof(linhasMotorista[]), RemObjects.SDK.StreamingFormat.Default);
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
	/// The SDK uses this activator to create an empty linhaTabela before ReadComplex fills it.
	/// </summary>
	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class linhaTabela_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new linhaTabela();
		}
	}
}
