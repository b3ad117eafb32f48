/*
 * Defines linhaTabela2, a RemObjects SDK complex type that carries one record keyed by codigo,
 * with vehicle, line and terminal fields, dates, trip counts and nested arrays such as
 * linhasEntidades, motoristas, alarmes and ListaVeiculos. Each of its 35 properties is a plain
 * virtual accessor over a private backing field, with no validation or change tracking.
 * ReadComplex and WriteComplex move every property through the serializer in one of two field
 * orders, chosen by the serializer's RecordStrictOrder flag, and matching branches of the two
 * methods must list the same fields in the same sequence. linhaTabela_Activator is the factory
 * that produces blank instances of the type. Warning 1591, for public members without XML
 * documentation, is disabled for the whole file and restored at its end.
 */
#pragma warning disable 1591

namespace Client.Web {
	using System;
	using System.Reflection;
    using RemObjects.SDK;
    using RemObjects.SDK.Server;
	using Client.Web;
	
	/// <summary>
	/// RemotableAttribute registers linhaTabela_Activator as this type's activator, whose
	/// CreateInstance returns a new linhaTabela2; if that class is renamed, this typeof reference
	/// must follow it. ReadComplex and WriteComplex below override the ComplexType members that
	/// take the serializer.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true)]
	[RemotableAttribute(ActivatorClass=typeof(linhaTabela_Activator))]
	public class linhaTabela2 : RemObjects.SDK.Types.ComplexType {
		/// <summary>
		/// Every property has the same shape: a private double-underscore field and a virtual
		/// get/set pair with no checks. Any value, including null for strings and arrays, is stored
		/// as given and later serialized as given.
		/// </summary>
		private int __codigo;
		public virtual int codigo {
			get {
				return __codigo;
			}
			set {
				__codigo = value;
			}
		}
			
		private int __codigoVeiculo;
		public virtual int codigoVeiculo {
			get {
				return __codigoVeiculo;
			}
			set {
				__codigoVeiculo = value;
			}
		}
			
		private string __identificadorVeiculo;
		/// <summary>
		/// StreamAs(Utf8String) matches the ReadUtf8String and WriteUtf8String calls used for this
		/// property in both branches below. All six string properties carry this attribute, so a
		/// new string property needs both the attribute and the matching calls.
		/// </summary>
		[StreamAs(StreamingFormat.Utf8String)]
		public virtual string identificadorVeiculo {
			get {
				return __identificadorVeiculo;
			}
			set {
				__identificadorVeiculo = value;
			}
		}
			
		private int __codigoLinha;
		public virtual int codigoLinha {
			get {
				return __codigoLinha;
			}
			set {
				__codigoLinha = value;
			}
		}
			
		private string __identificadorLinha;
		[StreamAs(StreamingFormat.Utf8String)]
		public virtual string identificadorLinha {
			get {
				return __identificadorLinha;
			}
			set {
				__identificadorLinha = value;
			}
		}
			
		private string __identificadorTabela;
		[StreamAs(StreamingFormat.Utf8String)]
		public virtual string identificadorTabela {
			get {
				return __identificadorTabela;
			}
			set {
				__identificadorTabela = value;
			}
		}
			
		private string __identificadorJornada;
		[StreamAs(StreamingFormat.Utf8String)]
		public virtual string identificadorJornada {
			get {
				return __identificadorJornada;
			}
			set {
				__identificadorJornada = value;
			}
		}
			
		private string __descricaoLinha;
		[StreamAs(StreamingFormat.Utf8String)]
		public virtual string descricaoLinha {
			get {
				return __descricaoLinha;
			}
			set {
				__descricaoLinha = value;
			}
		}
			
		/// <summary>
		/// DateTime is a value type, so a field that is never assigned stays at default(DateTime),
		/// which is DateTime.MinValue. It is still written, because WriteComplex calls
		/// WriteDateTime unconditionally.
		/// </summary>
		private System.DateTime __dataExecucao;
		public virtual System.DateTime dataExecucao {
			get {
				return __dataExecucao;
			}
			set {
				__dataExecucao = value;
			}
		}
			
		private System.DateTime __dataHoraAtivacao;
		public virtual System.DateTime dataHoraAtivacao {
			get {
				return __dataHoraAtivacao;
			}
			set {
				__dataHoraAtivacao = value;
			}
		}
			
		/// <summary>
		/// Plain flag, separate from PainelInfoDentroTerminal further down; nothing in this class
		/// keeps the two in step.
		/// </summary>
		private bool __dentroTerminal;
		public virtual bool dentroTerminal {
			get {
				return __dentroTerminal;
			}
			set {
				__dentroTerminal = value;
			}
		}
			
		/// <summary>
		/// codigoTerminalVigente and codigoTerminalProximo are independent ints. The strict order
		/// streams Vigente before Proximo, while the alphabetical order streams Proximo first.
		/// </summary>
		private int __codigoTerminalVigente;
		public virtual int codigoTerminalVigente {
			get {
				return __codigoTerminalVigente;
			}
			set {
				__codigoTerminalVigente = value;
			}
		}
			
		private int __codigoTerminalProximo;
		public virtual int codigoTerminalProximo {
			get {
				return __codigoTerminalProximo;
			}
			set {
				__codigoTerminalProximo = value;
			}
		}
			
		private System.DateTime __dataHoraInicio;
		public virtual System.DateTime dataHoraInicio {
			get {
				return __dataHoraInicio;
			}
			set {
				__dataHoraInicio = value;
			}
		}
			
		/// <summary>
		/// Stored as double, so fractional values pass through ReadDouble and WriteDouble
		/// unchanged; viagensPrevistaReal and viagensRealizada use the same type.
		/// </summary>
		private double __viagens;
		public virtual double viagens {
			get {
				return __viagens;
			}
			set {
				__viagens = value;
			}
		}
			
		private string __tipoVeiculo;
		[StreamAs(StreamingFormat.Utf8String)]
		public virtual string tipoVeiculo {
			get {
				return __tipoVeiculo;
			}
			set {
				__tipoVeiculo = value;
			}
		}
			
		/// <summary>
		/// Carried only as data; nothing in this class acts on resetServidor.
		/// </summary>
		private bool __resetServidor;
		public virtual bool resetServidor {
			get {
				return __resetServidor;
			}
			set {
				__resetServidor = value;
			}
		}
			
		/// <summary>
		/// Array properties keep the reference passed to the setter. A caller that holds on to the
		/// array and changes it afterward also changes what WriteComplex will write. Null is
		/// accepted as well.
		/// </summary>
		private linhasEntidades2[] __linhasEntidades;
		public virtual linhasEntidades2[] linhasEntidades {
			get {
				return __linhasEntidades;
			}
			set {
				__linhasEntidades = value;
			}
		}
			
		private linhasTerminais2[] __linhasTerminais;
		public virtual linhasTerminais2[] linhasTerminais {
			get {
				return __linhasTerminais;
			}
			set {
				__linhasTerminais = value;
			}
		}
			
		private linhasHistorico2[] __linhasHistorico;
		public virtual linhasHistorico2[] linhasHistorico {
			get {
				return __linhasHistorico;
			}
			set {
				__linhasHistorico = value;
			}
		}
			
		private System.DateTime __dataHoraFimRealizado;
		public virtual System.DateTime dataHoraFimRealizado {
			get {
				return __dataHoraFimRealizado;
			}
			set {
				__dataHoraFimRealizado = value;
			}
		}
			
		private int __codigoGrupoEntidadeProximo;
		public virtual int codigoGrupoEntidadeProximo {
			get {
				return __codigoGrupoEntidadeProximo;
			}
			set {
				__codigoGrupoEntidadeProximo = value;
			}
		}
			
		private int __codigoGrupoEntidadeVigente;
		public virtual int codigoGrupoEntidadeVigente {
			get {
				return __codigoGrupoEntidadeVigente;
			}
			set {
				__codigoGrupoEntidadeVigente = value;
			}
		}
			
		private linhasMotorista2[] __motoristas;
		public virtual linhasMotorista2[] motoristas {
			get {
				return __motoristas;
			}
			set {
				__motoristas = value;
			}
		}
			
		private linhasCobradores2[] __cobradores;
		public virtual linhasCobradores2[] cobradores {
			get {
				return __cobradores;
			}
			set {
				__cobradores = value;
			}
		}
			
		/// <summary>
		/// toleranciaTempo is a single nested complex object, not an array, and is streamed with
		/// typeof(toleranciasTempo2).
		/// </summary>
		private toleranciasTempo2 __toleranciaTempo;
		public virtual toleranciasTempo2 toleranciaTempo {
			get {
				return __toleranciaTempo;
			}
			set {
				__toleranciaTempo = value;
			}
		}
			
		private avisoNovosAlarmesBus2[] __alarmes;
		public virtual avisoNovosAlarmesBus2[] alarmes {
			get {
				return __alarmes;
			}
			set {
				__alarmes = value;
			}
		}
			
		private System.DateTime __DataHoraFimPrevisto;
		public virtual System.DateTime DataHoraFimPrevisto {
			get {
				return __DataHoraFimPrevisto;
			}
			set {
				__DataHoraFimPrevisto = value;
			}
		}
			
		private System.DateTime __DataHoraInsercao;
		public virtual System.DateTime DataHoraInsercao {
			get {
				return __DataHoraInsercao;
			}
			set {
				__DataHoraInsercao = value;
			}
		}
			
		private System.Guid __LinhaTabelaGuid;
		public virtual System.Guid LinhaTabelaGuid {
			get {
				return __LinhaTabelaGuid;
			}
			set {
				__LinhaTabelaGuid = value;
			}
		}
			
		/// <summary>
		/// ListaVeiculos is declared after LinhaTabelaGuid but is streamed right after alarmes in
		/// the strict order, so declaration order is not the wire order.
		/// </summary>
		private veiculosLinhasTabelas2[] __ListaVeiculos;
		public virtual veiculosLinhasTabelas2[] ListaVeiculos {
			get {
				return __ListaVeiculos;
			}
			set {
				__ListaVeiculos = value;
			}
		}
			
		private double __viagensPrevistaReal;
		public virtual double viagensPrevistaReal {
			get {
				return __viagensPrevistaReal;
			}
			set {
				__viagensPrevistaReal = value;
			}
		}
			
		private double __viagensRealizada;
		public virtual double viagensRealizada {
			get {
				return __viagensRealizada;
			}
			set {
				__viagensRealizada = value;
			}
		}
			
		/// <summary>
		/// PainelInfoDentroTerminal and PainelInfoDentroTerminalCodigo are the last two fields in
		/// the strict order. In the alphabetical order they sit between motoristas and
		/// resetServidor.
		/// </summary>
		private bool __PainelInfoDentroTerminal;
		public virtual bool PainelInfoDentroTerminal {
			get {
				return __PainelInfoDentroTerminal;
			}
			set {
				__PainelInfoDentroTerminal = value;
			}
		}
			
		private int __PainelInfoDentroTerminalCodigo;
		public virtual int PainelInfoDentroTerminalCodigo {
			get {
				return __PainelInfoDentroTerminalCodigo;
			}
			set {
				__PainelInfoDentroTerminalCodigo = value;
			}
		}
			
		/// <summary>
		/// Fills every property from aSerializer, with one read per field, looked up by name. Each
		/// branch reads the same fields, in the same sequence, that the matching WriteComplex
		/// branch writes, and keeping the two lists aligned is what lets a written record be read
		/// back. Values are assigned through the virtual setters, so an override of a property sees
		/// each value as it is read.
		/// </summary>
		public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
			// RecordStrictOrder chooses between two fixed sequences of the same 35 fields: the one
			// directly below, and a case-insensitive alphabetical one in the else branch.
			if (aSerializer.RecordStrictOrder) {
				// A new field must go in four places: here and in the strict branch of
				// WriteComplex at the same position, and in both alphabetical branches at its
				// sorted place.
				this.codigo = ((int)(aSerializer.ReadInt32("codigo")));
				this.codigoVeiculo = ((int)(aSerializer.ReadInt32("codigoVeiculo")));
				this.identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
				this.codigoLinha = ((int)(aSerializer.ReadInt32("codigoLinha")));
				this.identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
				this.identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
				this.identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
				this.descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
				this.dataExecucao = ((System.DateTime)(aSerializer.ReadDateTime("dataExecucao")));
				this.dataHoraAtivacao = ((System.DateTime)(aSerializer.ReadDateTime("dataHoraAtivacao")));
				this.dentroTerminal = ((bool)(aSerializer.ReadBoolean("dentroTerminal")));
				this.codigoTerminalVigente = ((int)(aSerializer.ReadInt32("codigoTerminalVigente")));
				this.codigoTerminalProximo = ((int)(aSerializer.ReadInt32("codigoTerminalProximo")));
				this.dataHoraInicio = ((System.DateTime)(aSerializer.ReadDateTime("dataHoraInicio")));
				this.viagens = ((double)(aSerializer.ReadDouble("viagens")));
				this.tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
				this.resetServidor = ((bool)(aSerializer.ReadBoolean("resetServidor")));
				// Nested arrays and the toleranciaTempo object go through the general Read with a
				// target type and StreamingFormat.Default, and the result is cast to the property
				// type. The typeof argument must therefore match the property's declared type.
				this.linhasEntidades = ((linhasEntidades2[])(aSerializer.Read("linhasEntidades", typeof(linhasEntidades2[]), StreamingFormat.Default)));
				this.linhasTerminais = ((linhasTerminais2[])(aSerializer.Read("linhasTerminais", typeof(linhasTerminais2[]), StreamingFormat.Default)));
				this.linhasHistorico = ((linhasHistorico2[])(aSerializer.Read("linhasHistorico", typeof(linhasHistorico2[]), StreamingFormat.Default)));
				this.dataHoraFimRealizado = ((System.DateTime)(aSerializer.ReadDateTime("dataHoraFimRealizado")));
				this.codigoGrupoEntidadeProximo = ((int)(aSerializer.ReadInt32("codigoGrupoEntidadeProximo")));
				this.codigoGrupoEntidadeVigente = ((int)(aSerializer.ReadInt32("codigoGrupoEntidadeVigente")));
				this.motoristas = ((linhasMotorista2[])(aSerializer.Read("motoristas", typeof(linhasMotorista2[]), StreamingFormat.Default)));
				this.cobradores = ((linhasCobradores2[])(aSerializer.Read("cobradores", typeof(linhasCobradores2[]), StreamingFormat.Default)));
				this.toleranciaTempo = ((toleranciasTempo2)(aSerializer.Read("toleranciaTempo", typeof(toleranciasTempo2), StreamingFormat.Default)));
				this.alarmes = ((avisoNovosAlarmesBus2[])(aSerializer.Read("alarmes", typeof(avisoNovosAlarmesBus2[]), StreamingFormat.Default)));
				// The strict order takes ListaVeiculos here, before DataHoraFimPrevisto, and the
				// strict branch of WriteComplex writes it at the same spot.
				this.ListaVeiculos = ((veiculosLinhasTabelas2[])(aSerializer.Read("ListaVeiculos", typeof(veiculosLinhasTabelas2[]), StreamingFormat.Default)));
				this.DataHoraFimPrevisto = ((System.DateTime)(aSerializer.ReadDateTime("DataHoraFimPrevisto")));
				this.DataHoraInsercao = ((System.DateTime)(aSerializer.ReadDateTime("DataHoraInsercao")));
				this.LinhaTabelaGuid = ((System.Guid)(aSerializer.ReadGuid("LinhaTabelaGuid")));
				this.viagensPrevistaReal = ((double)(aSerializer.ReadDouble("viagensPrevistaReal")));
				this.viagensRealizada = ((double)(aSerializer.ReadDouble("viagensRealizada")));
				this.PainelInfoDentroTerminal = ((bool)(aSerializer.ReadBoolean("PainelInfoDentroTerminal")));
				this.PainelInfoDentroTerminalCodigo = ((int)(aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo")));
			}
			else {
				// The non-strict order sorts field names alphabetically, ignoring case. For
				// example, DataHoraFimPrevisto falls between dataHoraAtivacao and
				// dataHoraFimRealizado, because A sorts before F and P sorts before R.
				this.alarmes = ((avisoNovosAlarmesBus2[])(aSerializer.Read("alarmes", typeof(avisoNovosAlarmesBus2[]), StreamingFormat.Default)));
				this.cobradores = ((linhasCobradores2[])(aSerializer.Read("cobradores", typeof(linhasCobradores2[]), StreamingFormat.Default)));
				this.codigo = ((int)(aSerializer.ReadInt32("codigo")));
				this.codigoGrupoEntidadeProximo = ((int)(aSerializer.ReadInt32("codigoGrupoEntidadeProximo")));
				this.codigoGrupoEntidadeVigente = ((int)(aSerializer.ReadInt32("codigoGrupoEntidadeVigente")));
				this.codigoLinha = ((int)(aSerializer.ReadInt32("codigoLinha")));
				this.codigoTerminalProximo = ((int)(aSerializer.ReadInt32("codigoTerminalProximo")));
				this.codigoTerminalVigente = ((int)(aSerializer.ReadInt32("codigoTerminalVigente")));
				this.codigoVeiculo = ((int)(aSerializer.ReadInt32("codigoVeiculo")));
				this.dataExecucao = ((System.DateTime)(aSerializer.ReadDateTime("dataExecucao")));
				this.dataHoraAtivacao = ((System.DateTime)(aSerializer.ReadDateTime("dataHoraAtivacao")));
				this.DataHoraFimPrevisto = ((System.DateTime)(aSerializer.ReadDateTime("DataHoraFimPrevisto")));
				this.dataHoraFimRealizado = ((System.DateTime)(aSerializer.ReadDateTime("dataHoraFimRealizado")));
				this.dataHoraInicio = ((System.DateTime)(aSerializer.ReadDateTime("dataHoraInicio")));
				this.DataHoraInsercao = ((System.DateTime)(aSerializer.ReadDateTime("DataHoraInsercao")));
				this.dentroTerminal = ((bool)(aSerializer.ReadBoolean("dentroTerminal")));
				this.descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
				this.identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
				this.identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
				this.identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
				this.identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
				// linhasEntidades, linhasHistorico and linhasTerminais come before LinhaTabelaGuid
				// because, after the shared "linha", "s" sorts before "T". ListaVeiculos follows
				// because "lis" sorts after "lin".
				this.linhasEntidades = ((linhasEntidades2[])(aSerializer.Read("linhasEntidades", typeof(linhasEntidades2[]), StreamingFormat.Default)));
				this.linhasHistorico = ((linhasHistorico2[])(aSerializer.Read("linhasHistorico", typeof(linhasHistorico2[]), StreamingFormat.Default)));
				this.linhasTerminais = ((linhasTerminais2[])(aSerializer.Read("linhasTerminais", typeof(linhasTerminais2[]), StreamingFormat.Default)));
				this.LinhaTabelaGuid = ((System.Guid)(aSerializer.ReadGuid("LinhaTabelaGuid")));
				this.ListaVeiculos = ((veiculosLinhasTabelas2[])(aSerializer.Read("ListaVeiculos", typeof(veiculosLinhasTabelas2[]), StreamingFormat.Default)));
				this.motoristas = ((linhasMotorista2[])(aSerializer.Read("motoristas", typeof(linhasMotorista2[]), StreamingFormat.Default)));
				this.PainelInfoDentroTerminal = ((bool)(aSerializer.ReadBoolean("PainelInfoDentroTerminal")));
				this.PainelInfoDentroTerminalCodigo = ((int)(aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo")));
				this.resetServidor = ((bool)(aSerializer.ReadBoolean("resetServidor")));
				this.tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
				this.toleranciaTempo = ((toleranciasTempo2)(aSerializer.Read("toleranciaTempo", typeof(toleranciasTempo2), StreamingFormat.Default)));
				this.viagens = ((double)(aSerializer.ReadDouble("viagens")));
				this.viagensPrevistaReal = ((double)(aSerializer.ReadDouble("viagensPrevistaReal")));
				this.viagensRealizada = ((double)(aSerializer.ReadDouble("viagensRealizada")));
			}
		}
			
		/// <summary>
		/// Writes every property to aSerializer under the names ReadComplex reads, choosing the
		/// branch by the same RecordStrictOrder flag. Strings are written with WriteUtf8String to
		/// match their StreamAs attribute. Null strings and arrays are passed to the serializer
		/// without any check here.
		/// </summary>
		public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
			// Strict branch: the same sequence as the strict branch of ReadComplex, field for
			// field, including ListaVeiculos placed right after alarmes.
			if (aSerializer.RecordStrictOrder) {
				aSerializer.WriteInt32("codigo", this.codigo);
				aSerializer.WriteInt32("codigoVeiculo", this.codigoVeiculo);
				aSerializer.WriteUtf8String("identificadorVeiculo", this.identificadorVeiculo);
				aSerializer.WriteInt32("codigoLinha", this.codigoLinha);
				aSerializer.WriteUtf8String("identificadorLinha", this.identificadorLinha);
				aSerializer.WriteUtf8String("identificadorTabela", this.identificadorTabela);
				aSerializer.WriteUtf8String("identificadorJornada", this.identificadorJornada);
				aSerializer.WriteUtf8String("descricaoLinha", this.descricaoLinha);
				aSerializer.WriteDateTime("dataExecucao", this.dataExecucao);
				aSerializer.WriteDateTime("dataHoraAtivacao", this.dataHoraAtivacao);
				aSerializer.WriteBoolean("dentroTerminal", this.dentroTerminal);
				aSerializer.WriteInt32("codigoTerminalVigente", this.codigoTerminalVigente);
				aSerializer.WriteInt32("codigoTerminalProximo", this.codigoTerminalProximo);
				aSerializer.WriteDateTime("dataHoraInicio", this.dataHoraInicio);
				aSerializer.WriteDouble("viagens", this.viagens);
				aSerializer.WriteUtf8String("tipoVeiculo", this.tipoVeiculo);
				aSerializer.WriteBoolean("resetServidor", this.resetServidor);
				// Arrays and the nested toleranciaTempo are written through the general Write with
				// their declared type, matching the typeof used when ReadComplex reads them back.
				aSerializer.Write("linhasEntidades", this.linhasEntidades, typeof(linhasEntidades2[]), StreamingFormat.Default);
				aSerializer.Write("linhasTerminais", this.linhasTerminais, typeof(linhasTerminais2[]), StreamingFormat.Default);
				aSerializer.Write("linhasHistorico", this.linhasHistorico, typeof(linhasHistorico2[]), StreamingFormat.Default);
				aSerializer.WriteDateTime("dataHoraFimRealizado", this.dataHoraFimRealizado);
				aSerializer.WriteInt32("codigoGrupoEntidadeProximo", this.codigoGrupoEntidadeProximo);
				aSerializer.WriteInt32("codigoGrupoEntidadeVigente", this.codigoGrupoEntidadeVigente);
				aSerializer.Write("motoristas", this.motoristas, typeof(linhasMotorista2[]), StreamingFormat.Default);
				aSerializer.Write("cobradores", this.cobradores, typeof(linhasCobradores2[]), StreamingFormat.Default);
				aSerializer.Write("toleranciaTempo", this.toleranciaTempo, typeof(toleranciasTempo2), StreamingFormat.Default);
				aSerializer.Write("alarmes", this.alarmes, typeof(avisoNovosAlarmesBus2[]), StreamingFormat.Default);
				aSerializer.Write("ListaVeiculos", this.ListaVeiculos, typeof(veiculosLinhasTabelas2[]), StreamingFormat.Default);
				aSerializer.WriteDateTime("DataHoraFimPrevisto", this.DataHoraFimPrevisto);
				aSerializer.WriteDateTime("DataHoraInsercao", this.DataHoraInsercao);
				aSerializer.WriteGuid("LinhaTabelaGuid", this.LinhaTabelaGuid);
				aSerializer.WriteDouble("viagensPrevistaReal", this.viagensPrevistaReal);
				aSerializer.WriteDouble("viagensRealizada", this.viagensRealizada);
				aSerializer.WriteBoolean("PainelInfoDentroTerminal", this.PainelInfoDentroTerminal);
				aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", this.PainelInfoDentroTerminalCodigo);
			}
			else {
				// Alphabetical, case-insensitive branch, identical in sequence to the else branch
				// of ReadComplex. For instance, codigoTerminalProximo is written before
				// codigoTerminalVigente here, the reverse of the strict branch.
				aSerializer.Write("alarmes", this.alarmes, typeof(avisoNovosAlarmesBus2[]), StreamingFormat.Default);
				aSerializer.Write("cobradores", this.cobradores, typeof(linhasCobradores2[]), StreamingFormat.Default);
				aSerializer.WriteInt32("codigo", this.codigo);
				aSerializer.WriteInt32("codigoGrupoEntidadeProximo", this.codigoGrupoEntidadeProximo);
				aSerializer.WriteInt32("codigoGrupoEntidadeVigente", this.codigoGrupoEntidadeVigente);
				aSerializer.WriteInt32("codigoLinha", this.codigoLinha);
				aSerializer.WriteInt32("codigoTerminalProximo", this.codigoTerminalProximo);
				aSerializer.WriteInt32("codigoTerminalVigente", this.codigoTerminalVigente);
				aSerializer.WriteInt32("codigoVeiculo", this.codigoVeiculo);
				aSerializer.WriteDateTime("dataExecucao", this.dataExecucao);
				aSerializer.WriteDateTime("dataHoraAtivacao", this.dataHoraAtivacao);
				aSerializer.WriteDateTime("DataHoraFimPrevisto", this.DataHoraFimPrevisto);
				aSerializer.WriteDateTime("dataHoraFimRealizado", this.dataHoraFimRealizado);
				aSerializer.WriteDateTime("dataHoraInicio", this.dataHoraInicio);
				aSerializer.WriteDateTime("DataHoraInsercao", this.DataHoraInsercao);
				aSerializer.WriteBoolean("dentroTerminal", this.dentroTerminal);
				aSerializer.WriteUtf8String("descricaoLinha", this.descricaoLinha);
				aSerializer.WriteUtf8String("identificadorJornada", this.identificadorJornada);
				aSerializer.WriteUtf8String("identificadorLinha", this.identificadorLinha);
				aSerializer.WriteUtf8String("identificadorTabela", this.identificadorTabela);
				aSerializer.WriteUtf8String("identificadorVeiculo", this.identificadorVeiculo);
				aSerializer.Write("linhasEntidades", this.linhasEntidades, typeof(linhasEntidades2[]), StreamingFormat.Default);
				aSerializer.Write("linhasHistorico", this.linhasHistorico, typeof(linhasHistorico2[]), StreamingFormat.Default);
				aSerializer.Write("linhasTerminais", this.linhasTerminais, typeof(linhasTerminais2[]), StreamingFormat.Default);
				aSerializer.WriteGuid("LinhaTabelaGuid", this.LinhaTabelaGuid);
				aSerializer.Write("ListaVeiculos", this.ListaVeiculos, typeof(veiculosLinhasTabelas2[]), StreamingFormat.Default);
				aSerializer.Write("motoristas", this.motoristas, typeof(linhasMotorista2[]), StreamingFormat.Default);
				aSerializer.WriteBoolean("PainelInfoDentroTerminal", this.PainelInfoDentroTerminal);
				aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", this.PainelInfoDentroTerminalCodigo);
				aSerializer.WriteBoolean("resetServidor", this.resetServidor);
				aSerializer.WriteUtf8String("tipoVeiculo", this.tipoVeiculo);
				aSerializer.Write("toleranciaTempo", this.toleranciaTempo, typeof(toleranciasTempo2), StreamingFormat.Default);
				aSerializer.WriteDouble("viagens", this.viagens);
				aSerializer.WriteDouble("viagensPrevistaReal", this.viagensPrevistaReal);
				aSerializer.WriteDouble("viagensRealizada", this.viagensRealizada);
			}
		}
	}
    
	/// <summary>
	/// Factory that RemotableAttribute on linhaTabela2 points to; ActivatorAttribute marks the
	/// class as an activator for the SDK.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
	[ActivatorAttribute()]
	public class linhaTabela_Activator : RemObjects.SDK.TypeActivator {
		
		/// <summary>
		/// Returns a new linhaTabela2 with every field at its default: zero numbers, false flags,
		/// null strings and arrays, and default DateTime and Guid values. It reads nothing from any
		/// serializer.
		/// </summary>
		public override object CreateInstance() {
			return new linhaTabela2();
		}
	}
}
#pragma warning restore 1591
