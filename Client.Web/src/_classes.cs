/*
 * Defines two serializable record types for the RemObjects SDK: an outer record holding vehicle,
 * line, terminal, date and trip-count values, and an item type that the outer record carries as an
 * array in linhasTerminaisAtualizacao. Each type derives from ComplexType and overrides
 * ReadComplex and WriteComplex, which move every property through the SDK Serializer by name. Both
 * methods branch on the serializer's RecordStrictOrder flag to pick between declaration order and
 * case-insensitive alphabetical order. When the outer record is written or read, the item array
 * goes through the serializer's general Write or Read with the array type. Each type also has an
 * activator class, named in its Remotable attribute, whose CreateInstance returns a new empty
 * instance.
 */
namespace Client.Web
{
    using System;

    /// <summary>
    /// Outer record type. It holds plain values plus one nested array of
    /// linhasTerminaisAtualizacao2, and it streams itself field by field in ReadComplex and
    /// WriteComplex below. The Remotable attribute names linhaTabelaAtualizacao_Activator as the
    /// class that creates instances of it.
    /// </summary>
    [global::RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhaTabelaAtualizacao_Activator))]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
    public class linhaTabelaAtualizacao2 : global::RemObjects.SDK.Types.ComplexType
    {
        
        /// <summary>
        /// Backing fields for the public virtual properties below. Each property reads or writes
        /// its field directly, with no checks or conversion, so whatever value is set is stored and
        /// later streamed unchanged. That includes null strings and default dates.
        /// </summary>
        private int __codigo;
        
        private int __codigoVeiculo;
        
        /// <summary>
        /// String fields such as this one start as null and stay null until set. WriteComplex
        /// passes the current value straight to WriteUtf8String, so a null string reaches the
        /// serializer as null.
        /// </summary>
        private string __identificadorVeiculo;
        
        private int __codigoLinha;
        
        private string __identificadorLinha;
        
        private string __identificadorTabela;
        
        private string __identificadorJornada;
        
        private string __descricaoLinha;
        
        /// <summary>
        /// DateTime fields start at DateTime.MinValue when never assigned, and that default value
        /// is written out like any other date. A reader cannot tell "not set" apart from a real
        /// minimum date.
        /// </summary>
        private System.DateTime __dataExecucao;
        
        private System.DateTime __dataHoraAtivacao;
        
        /// <summary>
        /// Boolean fields start as false. Nothing here links dentroTerminal to
        /// codigoTerminalVigente or codigoTerminalProximo, so any combination of these values can
        /// be set and streamed.
        /// </summary>
        private bool __dentroTerminal;
        
        private int __codigoTerminalVigente;
        
        private int __codigoTerminalProximo;
        
        private System.DateTime __dataHoraInicio;
        
        /// <summary>
        /// Trip counts are held as double, not int, so fractional values pass through ReadDouble
        /// and WriteDouble unchanged. The same holds for __viagensPrevistaReal and
        /// __viagensRealizada.
        /// </summary>
        private double __viagens;
        
        private string __tipoVeiculo;
        
        private bool __resetServidor;
        
        /// <summary>
        /// Holds the nested item array. It starts as null, and the property hands out this same
        /// array reference, so changing an element through the getter changes what this record will
        /// later write.
        /// </summary>
        private linhasTerminaisAtualizacao2[] __linhasTerminaisAtualizacao;
        
        private System.DateTime __dataHoraFimRealizado;
        
        private int __codigoGrupoEntidadeProximo;
        
        private int __codigoGrupoEntidadeVigente;
        
        private System.DateTime __DataHoraInsercao;
        
        /// <summary>
        /// Starts as Guid.Empty until set; it is streamed with ReadGuid and WriteGuid like any
        /// other value.
        /// </summary>
        private System.Guid __LinhaTabelaGuid;
        
        private double __viagensPrevistaReal;
        
        private double __viagensRealizada;
        
        private bool __PainelInfoDentroTerminal;
        
        private int __PainelInfoDentroTerminalCodigo;
        
        /// <summary>
        /// Properties are virtual, and ReadComplex and WriteComplex go through the properties
        /// rather than the backing fields. A subclass that overrides a getter or setter therefore
        /// changes what is streamed or stored during serialization.
        /// </summary>
        public virtual int codigo
        {
            get
            {
                return this.__codigo;
            }
            set
            {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoVeiculo
        {
            get
            {
                return this.__codigoVeiculo;
            }
            set
            {
                this.__codigoVeiculo = value;
            }
        }
        
        /// <summary>
        /// String properties carry a StreamAs attribute with a format value, and the methods below
        /// read and write each of them with ReadUtf8String and WriteUtf8String. A new string
        /// property should follow the same pairing in all four serialization blocks.
        /// </summary>
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string identificadorVeiculo
        {
            get
            {
                return this.__identificadorVeiculo;
            }
            set
            {
                this.__identificadorVeiculo = value;
            }
        }
        
        public virtual int codigoLinha
        {
            get
            {
                return this.__codigoLinha;
            }
            set
            {
                this.__codigoLinha = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string identificadorLinha
        {
            get
            {
                return this.__identificadorLinha;
            }
            set
            {
                this.__identificadorLinha = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string identificadorTabela
        {
            get
            {
                return this.__identificadorTabela;
            }
            set
            {
                this.__identificadorTabela = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string identificadorJornada
        {
            get
            {
                return this.__identificadorJornada;
            }
            set
            {
                this.__identificadorJornada = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string descricaoLinha
        {
            get
            {
                return this.__descricaoLinha;
            }
            set
            {
                this.__descricaoLinha = value;
            }
        }
        
        /// <summary>
        /// Date properties are read and written with ReadDateTime and WriteDateTime, and nothing
        /// here converts or normalises the date kind or time zone.
        /// </summary>
        public virtual System.DateTime dataExecucao
        {
            get
            {
                return this.__dataExecucao;
            }
            set
            {
                this.__dataExecucao = value;
            }
        }
        
        public virtual System.DateTime dataHoraAtivacao
        {
            get
            {
                return this.__dataHoraAtivacao;
            }
            set
            {
                this.__dataHoraAtivacao = value;
            }
        }
        
        public virtual bool dentroTerminal
        {
            get
            {
                return this.__dentroTerminal;
            }
            set
            {
                this.__dentroTerminal = value;
            }
        }
        
        public virtual int codigoTerminalVigente
        {
            get
            {
                return this.__codigoTerminalVigente;
            }
            set
            {
                this.__codigoTerminalVigente = value;
            }
        }
        
        public virtual int codigoTerminalProximo
        {
            get
            {
                return this.__codigoTerminalProximo;
            }
            set
            {
                this.__codigoTerminalProximo = value;
            }
        }
        
        public virtual System.DateTime dataHoraInicio
        {
            get
            {
                return this.__dataHoraInicio;
            }
            set
            {
                this.__dataHoraInicio = value;
            }
        }
        
        /// <summary>
        /// Read and written as a double in every serialization block, matching the field type.
        /// </summary>
        public virtual double viagens
        {
            get
            {
                return this.__viagens;
            }
            set
            {
                this.__viagens = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string tipoVeiculo
        {
            get
            {
                return this.__tipoVeiculo;
            }
            set
            {
                this.__tipoVeiculo = value;
            }
        }
        
        public virtual bool resetServidor
        {
            get
            {
                return this.__resetServidor;
            }
            set
            {
                this.__resetServidor = value;
            }
        }
        
        /// <summary>
        /// The getter returns the array reference itself and the setter stores the given reference,
        /// so two records can end up sharing one array if the same array is assigned to both.
        /// </summary>
        public virtual linhasTerminaisAtualizacao2[] linhasTerminaisAtualizacao
        {
            get
            {
                return this.__linhasTerminaisAtualizacao;
            }
            set
            {
                this.__linhasTerminaisAtualizacao = value;
            }
        }
        
        public virtual System.DateTime dataHoraFimRealizado
        {
            get
            {
                return this.__dataHoraFimRealizado;
            }
            set
            {
                this.__dataHoraFimRealizado = value;
            }
        }
        
        public virtual int codigoGrupoEntidadeProximo
        {
            get
            {
                return this.__codigoGrupoEntidadeProximo;
            }
            set
            {
                this.__codigoGrupoEntidadeProximo = value;
            }
        }
        
        public virtual int codigoGrupoEntidadeVigente
        {
            get
            {
                return this.__codigoGrupoEntidadeVigente;
            }
            set
            {
                this.__codigoGrupoEntidadeVigente = value;
            }
        }
        
        public virtual System.DateTime DataHoraInsercao
        {
            get
            {
                return this.__DataHoraInsercao;
            }
            set
            {
                this.__DataHoraInsercao = value;
            }
        }
        
        /// <summary>
        /// Read and written with ReadGuid and WriteGuid.
        /// </summary>
        public virtual System.Guid LinhaTabelaGuid
        {
            get
            {
                return this.__LinhaTabelaGuid;
            }
            set
            {
                this.__LinhaTabelaGuid = value;
            }
        }
        
        public virtual double viagensPrevistaReal
        {
            get
            {
                return this.__viagensPrevistaReal;
            }
            set
            {
                this.__viagensPrevistaReal = value;
            }
        }
        
        public virtual double viagensRealizada
        {
            get
            {
                return this.__viagensRealizada;
            }
            set
            {
                this.__viagensRealizada = value;
            }
        }
        
        public virtual bool PainelInfoDentroTerminal
        {
            get
            {
                return this.__PainelInfoDentroTerminal;
            }
            set
            {
                this.__PainelInfoDentroTerminal = value;
            }
        }
        
        public virtual int PainelInfoDentroTerminalCodigo
        {
            get
            {
                return this.__PainelInfoDentroTerminalCodigo;
            }
            set
            {
                this.__PainelInfoDentroTerminalCodigo = value;
            }
        }
        
        /// <summary>
        /// Rebuilds this record from the serializer by assigning every property in turn. Each call
        /// names the property, and the sequence of calls must match WriteComplex branch for branch.
        /// A serializer that reads by position rather than by name would otherwise give values to
        /// the wrong properties or misread the stream.
        /// </summary>
        public override void ReadComplex(global::RemObjects.SDK.Serializer aSerializer)
        {
            // RecordStrictOrder decides the sequence. When it is true, properties are read in
            // declaration order. When it is false, they are read in case-insensitive alphabetical
            // order of their names. Both branches cover the same 27 properties.
            if (aSerializer.RecordStrictOrder)
            {
                // Strict order follows the declaration order of the backing fields, from codigo
                // through PainelInfoDentroTerminalCodigo. A new property must be inserted at the
                // same relative position here and in the strict branch of WriteComplex.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
                this.identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
                this.codigoLinha = aSerializer.ReadInt32("codigoLinha");
                this.identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
                this.identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
                this.identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
                this.descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
                this.dataExecucao = aSerializer.ReadDateTime("dataExecucao");
                this.dataHoraAtivacao = aSerializer.ReadDateTime("dataHoraAtivacao");
                this.dentroTerminal = aSerializer.ReadBoolean("dentroTerminal");
                this.codigoTerminalVigente = aSerializer.ReadInt32("codigoTerminalVigente");
                this.codigoTerminalProximo = aSerializer.ReadInt32("codigoTerminalProximo");
                this.dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
                this.viagens = aSerializer.ReadDouble("viagens");
                this.tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
                this.resetServidor = aSerializer.ReadBoolean("resetServidor");
                // The nested array is read through the general Read, given the array element type
                // linhasTerminaisAtualizacao2[] and a streaming format, and the result is cast
                // back to that array type. Each element's contents come from
                // linhasTerminaisAtualizacao2.ReadComplex.
                this.linhasTerminaisAtualizacao = ((linhasTerminaisAtualizacao2[])(aSerializer.Read("linhasTerminaisAtualizacao", typeof(linhasTerminaisAtualizacao2[]), ((global::RemObjects.SDK.StreamingFormat)(0)))));
                this.dataHoraFimRealizado = aSerializer.ReadDateTime("dataHoraFimRealizado");
                this.codigoGrupoEntidadeProximo = aSerializer.ReadInt32("codigoGrupoEntidadeProximo");
                this.codigoGrupoEntidadeVigente = aSerializer.ReadInt32("codigoGrupoEntidadeVigente");
                this.DataHoraInsercao = aSerializer.ReadDateTime("DataHoraInsercao");
                this.LinhaTabelaGuid = aSerializer.ReadGuid("LinhaTabelaGuid");
                this.viagensPrevistaReal = aSerializer.ReadDouble("viagensPrevistaReal");
                this.viagensRealizada = aSerializer.ReadDouble("viagensRealizada");
                this.PainelInfoDentroTerminal = aSerializer.ReadBoolean("PainelInfoDentroTerminal");
                this.PainelInfoDentroTerminalCodigo = aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo");
            }
            else
            {
                // Alphabetical order ignores case. For example, dataHoraInicio comes before
                // DataHoraInsercao because, comparing "inic" with "inse", c precedes s. For the
                // same reason dentroTerminal follows DataHoraInsercao, since a precedes e at the
                // second letter.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoGrupoEntidadeProximo = aSerializer.ReadInt32("codigoGrupoEntidadeProximo");
                this.codigoGrupoEntidadeVigente = aSerializer.ReadInt32("codigoGrupoEntidadeVigente");
                this.codigoLinha = aSerializer.ReadInt32("codigoLinha");
                this.codigoTerminalProximo = aSerializer.ReadInt32("codigoTerminalProximo");
                this.codigoTerminalVigente = aSerializer.ReadInt32("codigoTerminalVigente");
                this.codigoVeiculo = aSerializer.ReadInt32("codigoVeiculo");
                this.dataExecucao = aSerializer.ReadDateTime("dataExecucao");
                this.dataHoraAtivacao = aSerializer.ReadDateTime("dataHoraAtivacao");
                this.dataHoraFimRealizado = aSerializer.ReadDateTime("dataHoraFimRealizado");
                this.dataHoraInicio = aSerializer.ReadDateTime("dataHoraInicio");
                this.DataHoraInsercao = aSerializer.ReadDateTime("DataHoraInsercao");
                this.dentroTerminal = aSerializer.ReadBoolean("dentroTerminal");
                this.descricaoLinha = aSerializer.ReadUtf8String("descricaoLinha");
                this.identificadorJornada = aSerializer.ReadUtf8String("identificadorJornada");
                this.identificadorLinha = aSerializer.ReadUtf8String("identificadorLinha");
                this.identificadorTabela = aSerializer.ReadUtf8String("identificadorTabela");
                this.identificadorVeiculo = aSerializer.ReadUtf8String("identificadorVeiculo");
                // linhasTerminaisAtualizacao precedes LinhaTabelaGuid because both begin with
                // "linha" and, at the sixth letter, s comes before t. In the same way,
                // PainelInfoDentroTerminal precedes PainelInfoDentroTerminalCodigo because a name
                // that is a prefix of another sorts first.
                this.linhasTerminaisAtualizacao = ((linhasTerminaisAtualizacao2[])(aSerializer.Read("linhasTerminaisAtualizacao", typeof(linhasTerminaisAtualizacao2[]), ((global::RemObjects.SDK.StreamingFormat)(0)))));
                this.LinhaTabelaGuid = aSerializer.ReadGuid("LinhaTabelaGuid");
                this.PainelInfoDentroTerminal = aSerializer.ReadBoolean("PainelInfoDentroTerminal");
                this.PainelInfoDentroTerminalCodigo = aSerializer.ReadInt32("PainelInfoDentroTerminalCodigo");
                this.resetServidor = aSerializer.ReadBoolean("resetServidor");
                this.tipoVeiculo = aSerializer.ReadUtf8String("tipoVeiculo");
                this.viagens = aSerializer.ReadDouble("viagens");
                this.viagensPrevistaReal = aSerializer.ReadDouble("viagensPrevistaReal");
                this.viagensRealizada = aSerializer.ReadDouble("viagensRealizada");
            }
        }
        
        /// <summary>
        /// Writes every property to the serializer, choosing the same two sequences as ReadComplex.
        /// Each branch here must list the same names in the same order as the matching branch of
        /// ReadComplex, so that data written in one mode can be read back in that mode.
        /// </summary>
        public override void WriteComplex(global::RemObjects.SDK.Serializer aSerializer)
        {
            // Same flag as in ReadComplex. A writer and a reader of the same stream must agree on
            // it for the sequence of values to line up.
            if (aSerializer.RecordStrictOrder)
            {
                // Declaration order, mirroring the strict read branch call for call.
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
                // The array goes through the general Write with the same array type and streaming
                // format that ReadComplex uses. Changing either argument on one side only would
                // break round-tripping of the nested items.
                aSerializer.Write(("linhasTerminaisAtualizacao"), ((object)(this.linhasTerminaisAtualizacao)), typeof(linhasTerminaisAtualizacao2[]), ((global::RemObjects.SDK.StreamingFormat)(0)));
                aSerializer.WriteDateTime("dataHoraFimRealizado", this.dataHoraFimRealizado);
                aSerializer.WriteInt32("codigoGrupoEntidadeProximo", this.codigoGrupoEntidadeProximo);
                aSerializer.WriteInt32("codigoGrupoEntidadeVigente", this.codigoGrupoEntidadeVigente);
                aSerializer.WriteDateTime("DataHoraInsercao", this.DataHoraInsercao);
                aSerializer.WriteGuid("LinhaTabelaGuid", this.LinhaTabelaGuid);
                aSerializer.WriteDouble("viagensPrevistaReal", this.viagensPrevistaReal);
                aSerializer.WriteDouble("viagensRealizada", this.viagensRealizada);
                aSerializer.WriteBoolean("PainelInfoDentroTerminal", this.PainelInfoDentroTerminal);
                aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", this.PainelInfoDentroTerminalCodigo);
            }
            else
            {
                // Case-insensitive alphabetical order, mirroring the non-strict read branch. A
                // property renamed in a way that moves it in the alphabet must be moved in both
                // non-strict blocks.
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoGrupoEntidadeProximo", this.codigoGrupoEntidadeProximo);
                aSerializer.WriteInt32("codigoGrupoEntidadeVigente", this.codigoGrupoEntidadeVigente);
                aSerializer.WriteInt32("codigoLinha", this.codigoLinha);
                aSerializer.WriteInt32("codigoTerminalProximo", this.codigoTerminalProximo);
                aSerializer.WriteInt32("codigoTerminalVigente", this.codigoTerminalVigente);
                aSerializer.WriteInt32("codigoVeiculo", this.codigoVeiculo);
                aSerializer.WriteDateTime("dataExecucao", this.dataExecucao);
                aSerializer.WriteDateTime("dataHoraAtivacao", this.dataHoraAtivacao);
                aSerializer.WriteDateTime("dataHoraFimRealizado", this.dataHoraFimRealizado);
                aSerializer.WriteDateTime("dataHoraInicio", this.dataHoraInicio);
                aSerializer.WriteDateTime("DataHoraInsercao", this.DataHoraInsercao);
                aSerializer.WriteBoolean("dentroTerminal", this.dentroTerminal);
                aSerializer.WriteUtf8String("descricaoLinha", this.descricaoLinha);
                aSerializer.WriteUtf8String("identificadorJornada", this.identificadorJornada);
                aSerializer.WriteUtf8String("identificadorLinha", this.identificadorLinha);
                aSerializer.WriteUtf8String("identificadorTabela", this.identificadorTabela);
                aSerializer.WriteUtf8String("identificadorVeiculo", this.identificadorVeiculo);
                // Written at its alphabetical position, between identificadorVeiculo and
                // LinhaTabelaGuid, exactly as in the non-strict read branch.
                aSerializer.Write(("linhasTerminaisAtualizacao"), ((object)(this.linhasTerminaisAtualizacao)), typeof(linhasTerminaisAtualizacao2[]), ((global::RemObjects.SDK.StreamingFormat)(0)));
                aSerializer.WriteGuid("LinhaTabelaGuid", this.LinhaTabelaGuid);
                aSerializer.WriteBoolean("PainelInfoDentroTerminal", this.PainelInfoDentroTerminal);
                aSerializer.WriteInt32("PainelInfoDentroTerminalCodigo", this.PainelInfoDentroTerminalCodigo);
                aSerializer.WriteBoolean("resetServidor", this.resetServidor);
                aSerializer.WriteUtf8String("tipoVeiculo", this.tipoVeiculo);
                aSerializer.WriteDouble("viagens", this.viagens);
                aSerializer.WriteDouble("viagensPrevistaReal", this.viagensPrevistaReal);
                aSerializer.WriteDouble("viagensRealizada", this.viagensRealizada);
            }
        }
    }
    
    /// <summary>
    /// Activator for the outer record. The Remotable attribute on linhaTabelaAtualizacao2 names
    /// this class as its ActivatorClass.
    /// </summary>
    [global::RemObjects.SDK.ActivatorAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=false)]
    public class linhaTabelaAtualizacao_Activator : global::RemObjects.SDK.TypeActivator
    {
        
        /// <summary>
        /// Returns a new linhaTabelaAtualizacao2 with every field at its default value: zero
        /// numbers, false flags, null strings and array, MinValue dates and an empty Guid.
        /// ReadComplex can then fill it in.
        /// </summary>
        public override object CreateInstance()
        {
            return new linhaTabelaAtualizacao2();
        }
    }

    /// <summary>
    /// Item type carried in the outer record's linhasTerminaisAtualizacao array. It holds planned
    /// and actual arrival and departure times, terminal identifiers and a set of arrival and
    /// departure flags, and streams itself with its own ReadComplex and WriteComplex. Its activator
    /// is linhasTerminaisAtualizacao_Activator.
    /// </summary>
    [global::RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasTerminaisAtualizacao_Activator))]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
    public class linhasTerminaisAtualizacao2 : global::RemObjects.SDK.Types.ComplexType
    {
        
        /// <summary>
        /// Backing fields for the virtual properties below. As in the outer record, the setters
        /// store values without validation.
        /// </summary>
        private int __codigo;
        
        private int __codigoLinhasTabelas;
        
        /// <summary>
        /// The four time fields start at DateTime.MinValue when never set. The code places no
        /// ordering rule between planned and actual times, or between arrival and departure.
        /// </summary>
        private System.DateTime __horaPrevistaChegada;
        
        private System.DateTime __horaPrevistaSaida;
        
        private System.DateTime __horaRealizadaChegada;
        
        private System.DateTime __horaRealizadaSaida;
        
        private bool __excluidoOperador;
        
        private string __descricaoTerminal;
        
        private string __identificadorTerminal;
        
        /// <summary>
        /// Unlike the other codigo fields, which are int, this one is a string, and it is streamed
        /// with ReadUtf8String and WriteUtf8String.
        /// </summary>
        private string __codigoProximoTerminal;
        
        private int __codigoGrupoEntidade;
        
        private string __identificadorItinerario;
        
        /// <summary>
        /// The arrival and departure flags are independent booleans. Nothing here stops, for
        /// example, chegadaAdiantada and chegadaAtrasada from both being true, and every flag is
        /// streamed as it stands.
        /// </summary>
        private bool __chegadaAdiantada;
        
        private bool __chegadaAtrasada;
        
        private bool __saidaAdiantada;
        
        private bool __saidaAtrasada;
        
        private bool __ChegadaAnulada;

        private bool __SaidaAnulada;

        private bool __ChegadaSuprimida;

        private bool __SaidaSuprimida;

        private bool __ChegadaQuebraPlanejamento;

        private bool __SaidaQuebraPlanejamento;

        /// <summary>
        /// Virtual like the outer record's properties, and serialization goes through these
        /// properties. An override in a subclass therefore affects both what is read and what is
        /// written.
        /// </summary>
        public virtual int codigo
        {
            get
            {
                return this.__codigo;
            }
            set
            {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoLinhasTabelas
        {
            get
            {
                return this.__codigoLinhasTabelas;
            }
            set
            {
                this.__codigoLinhasTabelas = value;
            }
        }
        
        public virtual System.DateTime horaPrevistaChegada
        {
            get
            {
                return this.__horaPrevistaChegada;
            }
            set
            {
                this.__horaPrevistaChegada = value;
            }
        }
        
        public virtual System.DateTime horaPrevistaSaida
        {
            get
            {
                return this.__horaPrevistaSaida;
            }
            set
            {
                this.__horaPrevistaSaida = value;
            }
        }
        
        public virtual System.DateTime horaRealizadaChegada
        {
            get
            {
                return this.__horaRealizadaChegada;
            }
            set
            {
                this.__horaRealizadaChegada = value;
            }
        }
        
        public virtual System.DateTime horaRealizadaSaida
        {
            get
            {
                return this.__horaRealizadaSaida;
            }
            set
            {
                this.__horaRealizadaSaida = value;
            }
        }
        
        public virtual bool excluidoOperador
        {
            get
            {
                return this.__excluidoOperador;
            }
            set
            {
                this.__excluidoOperador = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string descricaoTerminal
        {
            get
            {
                return this.__descricaoTerminal;
            }
            set
            {
                this.__descricaoTerminal = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string identificadorTerminal
        {
            get
            {
                return this.__identificadorTerminal;
            }
            set
            {
                this.__identificadorTerminal = value;
            }
        }
        
        /// <summary>
        /// Carries the same StreamAs attribute and format value as the other string properties of
        /// this type.
        /// </summary>
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string codigoProximoTerminal
        {
            get
            {
                return this.__codigoProximoTerminal;
            }
            set
            {
                this.__codigoProximoTerminal = value;
            }
        }
        
        public virtual int codigoGrupoEntidade
        {
            get
            {
                return this.__codigoGrupoEntidade;
            }
            set
            {
                this.__codigoGrupoEntidade = value;
            }
        }
        
        [global::RemObjects.SDK.StreamAsAttribute(((global::RemObjects.SDK.StreamingFormat)(3)))]
        public virtual string identificadorItinerario
        {
            get
            {
                return this.__identificadorItinerario;
            }
            set
            {
                this.__identificadorItinerario = value;
            }
        }
        
        public virtual bool chegadaAdiantada
        {
            get
            {
                return this.__chegadaAdiantada;
            }
            set
            {
                this.__chegadaAdiantada = value;
            }
        }
        
        public virtual bool chegadaAtrasada
        {
            get
            {
                return this.__chegadaAtrasada;
            }
            set
            {
                this.__chegadaAtrasada = value;
            }
        }
        
        public virtual bool saidaAdiantada
        {
            get
            {
                return this.__saidaAdiantada;
            }
            set
            {
                this.__saidaAdiantada = value;
            }
        }
        
        public virtual bool saidaAtrasada
        {
            get
            {
                return this.__saidaAtrasada;
            }
            set
            {
                this.__saidaAtrasada = value;
            }
        }
        
        public virtual bool ChegadaAnulada
        {
            get
            {
                return this.__ChegadaAnulada;
            }
            set
            {
                this.__ChegadaAnulada = value;
            }
        }

        public virtual bool SaidaAnulada
        {
            get
            {
                return this.__SaidaAnulada;
            }
            set
            {
                this.__SaidaAnulada = value;
            }
        }

        public virtual bool ChegadaSuprimida
        {
            get
            {
                return this.__ChegadaSuprimida;
            }
            set
            {
                this.__ChegadaSuprimida = value;
            }
        }

        public virtual bool SaidaSuprimida
        {
            get
            {
                return this.__SaidaSuprimida;
            }
            set
            {
                this.__SaidaSuprimida = value;
            }
        }

        public virtual bool ChegadaQuebraPlanejamento
        {
            get
            {
                return this.__ChegadaQuebraPlanejamento;
            }
            set
            {
                this.__ChegadaQuebraPlanejamento = value;
            }
        }

        public virtual bool SaidaQuebraPlanejamento
        {
            get
            {
                return this.__SaidaQuebraPlanejamento;
            }
            set
            {
                this.__SaidaQuebraPlanejamento = value;
            }
        }

        /// <summary>
        /// Fills this item from the serializer. The two branches must match WriteComplex call for
        /// call, in the same way as in the outer record.
        /// </summary>
        public override void ReadComplex(global::RemObjects.SDK.Serializer aSerializer)
        {
            // Same flag-based choice as in the outer record. Strict mode uses declaration order,
            // and the other mode uses case-insensitive alphabetical order, each over all 22
            // properties.
            if (aSerializer.RecordStrictOrder)
            {
                // Declaration order, from codigo through SaidaQuebraPlanejamento. A new property
                // goes at the same relative position here and in the strict write branch.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoLinhasTabelas = aSerializer.ReadInt32("codigoLinhasTabelas");
                this.horaPrevistaChegada = aSerializer.ReadDateTime("horaPrevistaChegada");
                this.horaPrevistaSaida = aSerializer.ReadDateTime("horaPrevistaSaida");
                this.horaRealizadaChegada = aSerializer.ReadDateTime("horaRealizadaChegada");
                this.horaRealizadaSaida = aSerializer.ReadDateTime("horaRealizadaSaida");
                this.excluidoOperador = aSerializer.ReadBoolean("excluidoOperador");
                this.descricaoTerminal = aSerializer.ReadUtf8String("descricaoTerminal");
                this.identificadorTerminal = aSerializer.ReadUtf8String("identificadorTerminal");
                this.codigoProximoTerminal = aSerializer.ReadUtf8String("codigoProximoTerminal");
                this.codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
                this.identificadorItinerario = aSerializer.ReadUtf8String("identificadorItinerario");
                this.chegadaAdiantada = aSerializer.ReadBoolean("chegadaAdiantada");
                this.chegadaAtrasada = aSerializer.ReadBoolean("chegadaAtrasada");
                this.saidaAdiantada = aSerializer.ReadBoolean("saidaAdiantada");
                this.saidaAtrasada = aSerializer.ReadBoolean("saidaAtrasada");
                this.ChegadaAnulada = aSerializer.ReadBoolean("ChegadaAnulada");
                this.SaidaAnulada = aSerializer.ReadBoolean("SaidaAnulada");
                this.ChegadaSuprimida = aSerializer.ReadBoolean("ChegadaSuprimida");
                this.SaidaSuprimida = aSerializer.ReadBoolean("SaidaSuprimida");
                this.ChegadaQuebraPlanejamento = aSerializer.ReadBoolean("ChegadaQuebraPlanejamento");
                this.SaidaQuebraPlanejamento = aSerializer.ReadBoolean("SaidaQuebraPlanejamento");
            }
            else
            {
                // Because case is ignored, the names starting with "chegada" and "Chegada"
                // interleave: chegadaAdiantada, ChegadaAnulada, then chegadaAtrasada, ordered by
                // the letters after "Chegada" (Ad, An, At). All of these sort ahead of codigo,
                // since "ch" precedes "co".
                this.chegadaAdiantada = aSerializer.ReadBoolean("chegadaAdiantada");
                this.ChegadaAnulada = aSerializer.ReadBoolean("ChegadaAnulada");
                this.chegadaAtrasada = aSerializer.ReadBoolean("chegadaAtrasada");
                this.ChegadaQuebraPlanejamento = aSerializer.ReadBoolean("ChegadaQuebraPlanejamento");
                this.ChegadaSuprimida = aSerializer.ReadBoolean("ChegadaSuprimida");
                // The codigo group sorts by the text after "codigo": an empty remainder first,
                // then GrupoEntidade, LinhasTabelas and ProximoTerminal.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
                this.codigoLinhasTabelas = aSerializer.ReadInt32("codigoLinhasTabelas");
                this.codigoProximoTerminal = aSerializer.ReadUtf8String("codigoProximoTerminal");
                this.descricaoTerminal = aSerializer.ReadUtf8String("descricaoTerminal");
                this.excluidoOperador = aSerializer.ReadBoolean("excluidoOperador");
                this.horaPrevistaChegada = aSerializer.ReadDateTime("horaPrevistaChegada");
                this.horaPrevistaSaida = aSerializer.ReadDateTime("horaPrevistaSaida");
                this.horaRealizadaChegada = aSerializer.ReadDateTime("horaRealizadaChegada");
                this.horaRealizadaSaida = aSerializer.ReadDateTime("horaRealizadaSaida");
                this.identificadorItinerario = aSerializer.ReadUtf8String("identificadorItinerario");
                this.identificadorTerminal = aSerializer.ReadUtf8String("identificadorTerminal");
                // The saida flags interleave the same way as the chegada flags: Adiantada,
                // Anulada, Atrasada, QuebraPlanejamento, Suprimida.
                this.saidaAdiantada = aSerializer.ReadBoolean("saidaAdiantada");
                this.SaidaAnulada = aSerializer.ReadBoolean("SaidaAnulada");
                this.saidaAtrasada = aSerializer.ReadBoolean("saidaAtrasada");
                this.SaidaQuebraPlanejamento = aSerializer.ReadBoolean("SaidaQuebraPlanejamento");
                this.SaidaSuprimida = aSerializer.ReadBoolean("SaidaSuprimida");
            }
        }
        
        /// <summary>
        /// Writes all 22 properties using the sequence RecordStrictOrder selects. Each branch
        /// mirrors the matching branch of ReadComplex.
        /// </summary>
        public override void WriteComplex(global::RemObjects.SDK.Serializer aSerializer)
        {
            if (aSerializer.RecordStrictOrder)
            {
                // Declaration order, call for call the same as the strict read branch.
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoLinhasTabelas", this.codigoLinhasTabelas);
                aSerializer.WriteDateTime("horaPrevistaChegada", this.horaPrevistaChegada);
                aSerializer.WriteDateTime("horaPrevistaSaida", this.horaPrevistaSaida);
                aSerializer.WriteDateTime("horaRealizadaChegada", this.horaRealizadaChegada);
                aSerializer.WriteDateTime("horaRealizadaSaida", this.horaRealizadaSaida);
                aSerializer.WriteBoolean("excluidoOperador", this.excluidoOperador);
                aSerializer.WriteUtf8String("descricaoTerminal", this.descricaoTerminal);
                aSerializer.WriteUtf8String("identificadorTerminal", this.identificadorTerminal);
                aSerializer.WriteUtf8String("codigoProximoTerminal", this.codigoProximoTerminal);
                aSerializer.WriteInt32("codigoGrupoEntidade", this.codigoGrupoEntidade);
                aSerializer.WriteUtf8String("identificadorItinerario", this.identificadorItinerario);
                aSerializer.WriteBoolean("chegadaAdiantada", this.chegadaAdiantada);
                aSerializer.WriteBoolean("chegadaAtrasada", this.chegadaAtrasada);
                aSerializer.WriteBoolean("saidaAdiantada", this.saidaAdiantada);
                aSerializer.WriteBoolean("saidaAtrasada", this.saidaAtrasada);
                aSerializer.WriteBoolean("ChegadaAnulada", this.ChegadaAnulada);
                aSerializer.WriteBoolean("SaidaAnulada", this.SaidaAnulada);
                aSerializer.WriteBoolean("ChegadaSuprimida", this.ChegadaSuprimida);
                aSerializer.WriteBoolean("SaidaSuprimida", this.SaidaSuprimida);
                aSerializer.WriteBoolean("ChegadaQuebraPlanejamento", this.ChegadaQuebraPlanejamento);
                aSerializer.WriteBoolean("SaidaQuebraPlanejamento", this.SaidaQuebraPlanejamento);
            }
            else
            {
                // Case-insensitive alphabetical order, identical to the non-strict read branch. A
                // property added here must also be added to the non-strict read branch at the same
                // position.
                aSerializer.WriteBoolean("chegadaAdiantada", this.chegadaAdiantada);
                aSerializer.WriteBoolean("ChegadaAnulada", this.ChegadaAnulada);
                aSerializer.WriteBoolean("chegadaAtrasada", this.chegadaAtrasada);
                aSerializer.WriteBoolean("ChegadaQuebraPlanejamento", this.ChegadaQuebraPlanejamento);
                aSerializer.WriteBoolean("ChegadaSuprimida", this.ChegadaSuprimida);
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoGrupoEntidade", this.codigoGrupoEntidade);
                aSerializer.WriteInt32("codigoLinhasTabelas", this.codigoLinhasTabelas);
                aSerializer.WriteUtf8String("codigoProximoTerminal", this.codigoProximoTerminal);
                aSerializer.WriteUtf8String("descricaoTerminal", this.descricaoTerminal);
                aSerializer.WriteBoolean("excluidoOperador", this.excluidoOperador);
                aSerializer.WriteDateTime("horaPrevistaChegada", this.horaPrevistaChegada);
                aSerializer.WriteDateTime("horaPrevistaSaida", this.horaPrevistaSaida);
                aSerializer.WriteDateTime("horaRealizadaChegada", this.horaRealizadaChegada);
                aSerializer.WriteDateTime("horaRealizadaSaida", this.horaRealizadaSaida);
                aSerializer.WriteUtf8String("identificadorItinerario", this.identificadorItinerario);
                aSerializer.WriteUtf8String("identificadorTerminal", this.identificadorTerminal);
                aSerializer.WriteBoolean("saidaAdiantada", this.saidaAdiantada);
                aSerializer.WriteBoolean("SaidaAnulada", this.SaidaAnulada);
                aSerializer.WriteBoolean("saidaAtrasada", this.saidaAtrasada);
                aSerializer.WriteBoolean("SaidaQuebraPlanejamento", this.SaidaQuebraPlanejamento);
                aSerializer.WriteBoolean("SaidaSuprimida", this.SaidaSuprimida);
            }
        }
    }
    
    /// <summary>
    /// Activator for the item type. It is named as ActivatorClass in the Remotable attribute on
    /// linhasTerminaisAtualizacao2.
    /// </summary>
    [global::RemObjects.SDK.ActivatorAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=false)]
    public class linhasTerminaisAtualizacao_Activator : global::RemObjects.SDK.TypeActivator
    {
        
        /// <summary>
        /// Returns a new linhasTerminaisAtualizacao2 with default field values: zero codes, false
        /// flags, null strings and MinValue times. ReadComplex then fills those fields from the
        /// stream.
        /// </summary>
        public override object CreateInstance()
        {
            return new linhasTerminaisAtualizacao2();
        }
    }
}
