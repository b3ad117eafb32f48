/*
 * Declares data records exchanged through the RemObjects SDK. Each record class derives from
 * ComplexType and is paired with a TypeActivator subclass named in its RemotableAttribute; that
 * activator builds an empty instance for ReadComplex to fill. ReadComplex and WriteComplex move
 * every property through the Serializer by name and type. When the serializer's RecordStrictOrder
 * is true, fields travel in declaration order; when it is false, they travel in case-insensitive
 * alphabetical order of their names. In each class, the read sequence of a branch must match the
 * write sequence of the same branch. metadadosTabelas2 nests an array of metadadosCampos2 records.
 */
namespace Client.Web {
    using System;
    using System.Reflection;
    using System.Xml.Serialization;
    using RemObjects.SDK;
    using RemObjects.SDK.Types;

    
    /// <summary>
    /// The activator named here is the only class in this document that constructs
    /// linhasMotorista2. Its CreateInstance returns a fresh instance with all defaults, which
    /// ReadComplex then populates.
    /// </summary>
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasMotorista_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class linhasMotorista2 : RemObjects.SDK.Types.ComplexType {
        
        /// <summary>
        /// Backing store for codigoLinhaTabela. Nothing validates it, so zero (the default before a
        /// read) and negative values pass through unchanged.
        /// </summary>
        int __codigoLinhaTabela;
        
        string __identificador;
        
        /// <summary>
        /// Both DateTime fields stay at DateTime.MinValue until they are set or read. The streaming
        /// code writes whatever value they hold, including that default.
        /// </summary>
        System.DateTime __entradaPrevista;
        
        string __descricaoMotorista;
        
        System.DateTime __saidaPrevista;

        /// <summary>
        /// Every property is virtual, and ReadComplex and WriteComplex go through the properties
        /// rather than the fields. A subclass that overrides a getter or setter therefore changes
        /// what is streamed.
        /// </summary>
        public virtual int codigoLinhaTabela {
            get {
                return this.__codigoLinhaTabela;
            }
            set {
                this.__codigoLinhaTabela = value;
            }
        }

        /// <summary>
        /// StreamAsAttribute marks this string as UTF-8, which matches the ReadUtf8String and
        /// WriteUtf8String calls used for it below. Changing one without the other would make the
        /// declared format and the actual calls disagree.
        /// </summary>
        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string identificador {
            get {
                return this.__identificador;
            }
            set {
                this.__identificador = value;
            }
        }

        public virtual System.DateTime entradaPrevista {
            get {
                return this.__entradaPrevista;
            }
            set {
                this.__entradaPrevista = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string descricaoMotorista {
            get {
                return this.__descricaoMotorista;
            }
            set {
                this.__descricaoMotorista = value;
            }
        }

        public virtual System.DateTime saidaPrevista {
            get {
                return this.__saidaPrevista;
            }
            set {
                this.__saidaPrevista = value;
            }
        }

        
        /// <summary>
        /// Restores all five properties from the serializer and picks the field order from
        /// RecordStrictOrder. The sequence in each branch mirrors the matching branch of
        /// WriteComplex exactly.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
        {
            // Strict order is declaration order, so identificador is read second; in the other
            // branch descricaoMotorista comes second instead.
            if ((aSerializer.RecordStrictOrder == true)) {
                this.codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
                this.descricaoMotorista = aSerializer.ReadUtf8String("descricaoMotorista");
                this.saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
            }
            else {
                // Non-strict order sorts the names alphabetically: codigoLinhaTabela,
                // descricaoMotorista, entradaPrevista, identificador, saidaPrevista. A new field
                // goes at its alphabetical spot here and at its declaration spot in the strict
                // branch, in both this method and WriteComplex.
                this.codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
                this.descricaoMotorista = aSerializer.ReadUtf8String("descricaoMotorista");
                this.entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
            }
        }
        
        /// <summary>
        /// Emits the same five values under the same names, in the same two orders as ReadComplex.
        /// Data written with one RecordStrictOrder setting should be read back with the same
        /// setting, because the two branches place the fields differently.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                aSerializer.WriteInt32("codigoLinhaTabela", this.codigoLinhaTabela);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteDateTime("entradaPrevista", this.entradaPrevista);
                aSerializer.WriteUtf8String("descricaoMotorista", this.descricaoMotorista);
                aSerializer.WriteDateTime("saidaPrevista", this.saidaPrevista);
            }
            else {
                // Alphabetical order again; it must stay identical to the non-strict branch of
                // ReadComplex.
                aSerializer.WriteInt32("codigoLinhaTabela", this.codigoLinhaTabela);
                aSerializer.WriteUtf8String("descricaoMotorista", this.descricaoMotorista);
                aSerializer.WriteDateTime("entradaPrevista", this.entradaPrevista);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteDateTime("saidaPrevista", this.saidaPrevista);
            }
        }
        
        /// <summary>
        /// Parameterless constructor used by the activator's new expression. It sets nothing, so
        /// every field starts at its type default.
        /// </summary>
        public linhasMotorista2() {

        }
    }
    
    /// <summary>
    /// Activator for linhasMotorista2, linked to that class through the RemotableAttribute on the
    /// record.
    /// </summary>
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class linhasMotorista_Activator : RemObjects.SDK.TypeActivator {
        
        public linhasMotorista_Activator() {
        }
        
        /// <summary>
        /// Returns a new, empty linhasMotorista2 typed as object; the caller casts it and fills it
        /// through ReadComplex.
        /// </summary>
        public override object CreateInstance() {
            return new linhasMotorista2();
        }
    }
    
    /// <summary>
    /// Same layout as linhasMotorista2, with descricaoCobrador in place of descricaoMotorista. Its
    /// activator is linhasCobradores_Activator.
    /// </summary>
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasCobradores_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class linhasCobradores2 : RemObjects.SDK.Types.ComplexType {
        
        int __codigoLinhaTabela;
        
        string __identificador;
        
        System.DateTime __entradaPrevista;
        
        string __descricaoCobrador;
        
        System.DateTime __saidaPrevista;

        public virtual int codigoLinhaTabela {
            get {
                return this.__codigoLinhaTabela;
            }
            set {
                this.__codigoLinhaTabela = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string identificador {
            get {
                return this.__identificador;
            }
            set {
                this.__identificador = value;
            }
        }

        public virtual System.DateTime entradaPrevista {
            get {
                return this.__entradaPrevista;
            }
            set {
                this.__entradaPrevista = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string descricaoCobrador {
            get {
                return this.__descricaoCobrador;
            }
            set {
                this.__descricaoCobrador = value;
            }
        }

        public virtual System.DateTime saidaPrevista {
            get {
                return this.__saidaPrevista;
            }
            set {
                this.__saidaPrevista = value;
            }
        }

        
        /// <summary>
        /// The strict branch streams in declaration order. The other branch streams in alphabetical
        /// order, which puts descricaoCobrador second, ahead of entradaPrevista and identificador.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                this.codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
                this.descricaoCobrador = aSerializer.ReadUtf8String("descricaoCobrador");
                this.saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
            }
            else {
                this.codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
                this.descricaoCobrador = aSerializer.ReadUtf8String("descricaoCobrador");
                this.entradaPrevista = aSerializer.ReadDateTime("entradaPrevista");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.saidaPrevista = aSerializer.ReadDateTime("saidaPrevista");
            }
        }
        
        /// <summary>
        /// Mirror of ReadComplex: when adding or renaming a property, keep each branch's sequence
        /// equal to the matching read branch.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                aSerializer.WriteInt32("codigoLinhaTabela", this.codigoLinhaTabela);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteDateTime("entradaPrevista", this.entradaPrevista);
                aSerializer.WriteUtf8String("descricaoCobrador", this.descricaoCobrador);
                aSerializer.WriteDateTime("saidaPrevista", this.saidaPrevista);
            }
            else {
                aSerializer.WriteInt32("codigoLinhaTabela", this.codigoLinhaTabela);
                aSerializer.WriteUtf8String("descricaoCobrador", this.descricaoCobrador);
                aSerializer.WriteDateTime("entradaPrevista", this.entradaPrevista);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteDateTime("saidaPrevista", this.saidaPrevista);
            }
        }
        
        public linhasCobradores2() {

        }
    }
    
    /// <summary>
    /// Builds empty linhasCobradores2 instances, as named in that class's RemotableAttribute.
    /// </summary>
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class linhasCobradores_Activator : RemObjects.SDK.TypeActivator {
        
        public linhasCobradores_Activator() {
        }
        
        public override object CreateInstance() {
            return new linhasCobradores2();
        }
    }
    
    /// <summary>
    /// Nine-property record, and the only class here that streams a double, through ReadDouble and
    /// WriteDouble.
    /// </summary>
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasHistoricoAtualizacao_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class linhasHistoricoAtualizacao2 : RemObjects.SDK.Types.ComplexType {
        
        int __codigoLinhaTabela;
        
        System.DateTime __dataHora;
        
        /// <summary>
        /// Coordinates are held as int and streamed with ReadInt32 and WriteInt32. The code applies
        /// no scaling or range check to them.
        /// </summary>
        int __latitude;
        
        int __longitude;
        
        int __codigoRegistroTerminal;
        
        int __codigoPontoOnibus;
        
        /// <summary>
        /// Streamed as a double with no clamping or range check, so any value passes through
        /// unchanged.
        /// </summary>
        double __distanciaPercentual;
        
        /// <summary>
        /// This name starts with a capital letter, unlike most. The alphabetical branches order
        /// names without regard to case, so it follows dataHora and precedes distanciaPercentual.
        /// </summary>
        System.DateTime __DataHoraPrevisaoChegada;
        
        /// <summary>
        /// The same case-insensitive rule places this name after distanciaPercentual and before
        /// latitude.
        /// </summary>
        bool __InconformidadePrevisaoChegada;

        public virtual int codigoLinhaTabela {
            get {
                return this.__codigoLinhaTabela;
            }
            set {
                this.__codigoLinhaTabela = value;
            }
        }

        public virtual System.DateTime dataHora {
            get {
                return this.__dataHora;
            }
            set {
                this.__dataHora = value;
            }
        }

        public virtual int latitude {
            get {
                return this.__latitude;
            }
            set {
                this.__latitude = value;
            }
        }

        public virtual int longitude {
            get {
                return this.__longitude;
            }
            set {
                this.__longitude = value;
            }
        }

        public virtual int codigoRegistroTerminal {
            get {
                return this.__codigoRegistroTerminal;
            }
            set {
                this.__codigoRegistroTerminal = value;
            }
        }

        public virtual int codigoPontoOnibus {
            get {
                return this.__codigoPontoOnibus;
            }
            set {
                this.__codigoPontoOnibus = value;
            }
        }

        public virtual double distanciaPercentual {
            get {
                return this.__distanciaPercentual;
            }
            set {
                this.__distanciaPercentual = value;
            }
        }

        public virtual System.DateTime DataHoraPrevisaoChegada {
            get {
                return this.__DataHoraPrevisaoChegada;
            }
            set {
                this.__DataHoraPrevisaoChegada = value;
            }
        }

        public virtual bool InconformidadePrevisaoChegada {
            get {
                return this.__InconformidadePrevisaoChegada;
            }
            set {
                this.__InconformidadePrevisaoChegada = value;
            }
        }

        
        /// <summary>
        /// Reads nine values. In strict order they follow declaration order, so latitude and
        /// longitude come third and fourth; in the other branch they come last.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                this.codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
                this.dataHora = aSerializer.ReadDateTime("dataHora");
                this.latitude = aSerializer.ReadInt32("latitude");
                this.longitude = aSerializer.ReadInt32("longitude");
                this.codigoRegistroTerminal = aSerializer.ReadInt32("codigoRegistroTerminal");
                this.codigoPontoOnibus = aSerializer.ReadInt32("codigoPontoOnibus");
                this.distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
                this.DataHoraPrevisaoChegada = aSerializer.ReadDateTime("DataHoraPrevisaoChegada");
                this.InconformidadePrevisaoChegada = aSerializer.ReadBoolean("InconformidadePrevisaoChegada");
            }
            else {
                // Case-insensitive alphabetical order: the three codigo names first, then
                // dataHora, DataHoraPrevisaoChegada, distanciaPercentual,
                // InconformidadePrevisaoChegada, latitude and longitude.
                this.codigoLinhaTabela = aSerializer.ReadInt32("codigoLinhaTabela");
                this.codigoPontoOnibus = aSerializer.ReadInt32("codigoPontoOnibus");
                this.codigoRegistroTerminal = aSerializer.ReadInt32("codigoRegistroTerminal");
                this.dataHora = aSerializer.ReadDateTime("dataHora");
                this.DataHoraPrevisaoChegada = aSerializer.ReadDateTime("DataHoraPrevisaoChegada");
                this.distanciaPercentual = aSerializer.ReadDouble("distanciaPercentual");
                this.InconformidadePrevisaoChegada = aSerializer.ReadBoolean("InconformidadePrevisaoChegada");
                this.latitude = aSerializer.ReadInt32("latitude");
                this.longitude = aSerializer.ReadInt32("longitude");
            }
        }
        
        /// <summary>
        /// Writes the nine values in the same two orders as ReadComplex. The typed call used for
        /// each value (Int32, DateTime, Double, Boolean) must also match its Read counterpart.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                aSerializer.WriteInt32("codigoLinhaTabela", this.codigoLinhaTabela);
                aSerializer.WriteDateTime("dataHora", this.dataHora);
                aSerializer.WriteInt32("latitude", this.latitude);
                aSerializer.WriteInt32("longitude", this.longitude);
                aSerializer.WriteInt32("codigoRegistroTerminal", this.codigoRegistroTerminal);
                aSerializer.WriteInt32("codigoPontoOnibus", this.codigoPontoOnibus);
                aSerializer.WriteDouble("distanciaPercentual", this.distanciaPercentual);
                aSerializer.WriteDateTime("DataHoraPrevisaoChegada", this.DataHoraPrevisaoChegada);
                aSerializer.WriteBoolean("InconformidadePrevisaoChegada", this.InconformidadePrevisaoChegada);
            }
            else {
                aSerializer.WriteInt32("codigoLinhaTabela", this.codigoLinhaTabela);
                aSerializer.WriteInt32("codigoPontoOnibus", this.codigoPontoOnibus);
                aSerializer.WriteInt32("codigoRegistroTerminal", this.codigoRegistroTerminal);
                aSerializer.WriteDateTime("dataHora", this.dataHora);
                aSerializer.WriteDateTime("DataHoraPrevisaoChegada", this.DataHoraPrevisaoChegada);
                aSerializer.WriteDouble("distanciaPercentual", this.distanciaPercentual);
                aSerializer.WriteBoolean("InconformidadePrevisaoChegada", this.InconformidadePrevisaoChegada);
                aSerializer.WriteInt32("latitude", this.latitude);
                aSerializer.WriteInt32("longitude", this.longitude);
            }
        }
        
        /// <summary>
        /// Empty constructor. DateTime fields start at DateTime.MinValue, numbers at zero and the
        /// flag at false until ReadComplex or the setters run.
        /// </summary>
        public linhasHistoricoAtualizacao2() {

        }
    }
    
    /// <summary>
    /// Creates linhasHistoricoAtualizacao2 instances through CreateInstance, as named in that
    /// class's RemotableAttribute.
    /// </summary>
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class linhasHistoricoAtualizacao_Activator : RemObjects.SDK.TypeActivator {
        
        public linhasHistoricoAtualizacao_Activator() {
        }
        
        public override object CreateInstance() {
            return new linhasHistoricoAtualizacao2();
        }
    }
    
    /// <summary>
    /// Record describing one field. Instances also arrive as elements of
    /// metadadosTabelas2.listaMetaDadosCampos.
    /// </summary>
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(metadadosCampos_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class metadadosCampos2 : RemObjects.SDK.Types.ComplexType {
        
        int __codigo;
        
        string __descricao;
        
        int __codigoCampoTipo;
        
        string __descricaoCampoTipo;
        
        int __codigoTabela;
        
        string __nomeAmigavel;
        
        /// <summary>
        /// In alphabetical order this boolean falls between descricaoCampoTipo and nomeAmigavel.
        /// </summary>
        bool __labelTipoDescricao;

        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string descricao {
            get {
                return this.__descricao;
            }
            set {
                this.__descricao = value;
            }
        }

        public virtual int codigoCampoTipo {
            get {
                return this.__codigoCampoTipo;
            }
            set {
                this.__codigoCampoTipo = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string descricaoCampoTipo {
            get {
                return this.__descricaoCampoTipo;
            }
            set {
                this.__descricaoCampoTipo = value;
            }
        }

        public virtual int codigoTabela {
            get {
                return this.__codigoTabela;
            }
            set {
                this.__codigoTabela = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string nomeAmigavel {
            get {
                return this.__nomeAmigavel;
            }
            set {
                this.__nomeAmigavel = value;
            }
        }

        public virtual bool labelTipoDescricao {
            get {
                return this.__labelTipoDescricao;
            }
            set {
                this.__labelTipoDescricao = value;
            }
        }

        
        /// <summary>
        /// Strict order mixes ints and strings as declared. The non-strict branch sorts the names,
        /// so codigo, codigoCampoTipo and codigoTabela come first, then descricao and
        /// descricaoCampoTipo, then labelTipoDescricao and nomeAmigavel.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.codigoCampoTipo = aSerializer.ReadInt32("codigoCampoTipo");
                this.descricaoCampoTipo = aSerializer.ReadUtf8String("descricaoCampoTipo");
                this.codigoTabela = aSerializer.ReadInt32("codigoTabela");
                this.nomeAmigavel = aSerializer.ReadUtf8String("nomeAmigavel");
                this.labelTipoDescricao = aSerializer.ReadBoolean("labelTipoDescricao");
            }
            else {
                // Alphabetical branch; it must match the non-strict branch of WriteComplex entry
                // for entry.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoCampoTipo = aSerializer.ReadInt32("codigoCampoTipo");
                this.codigoTabela = aSerializer.ReadInt32("codigoTabela");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.descricaoCampoTipo = aSerializer.ReadUtf8String("descricaoCampoTipo");
                this.labelTipoDescricao = aSerializer.ReadBoolean("labelTipoDescricao");
                this.nomeAmigavel = aSerializer.ReadUtf8String("nomeAmigavel");
            }
        }
        
        /// <summary>
        /// Writes the seven values in the same two sequences as ReadComplex.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.WriteInt32("codigoCampoTipo", this.codigoCampoTipo);
                aSerializer.WriteUtf8String("descricaoCampoTipo", this.descricaoCampoTipo);
                aSerializer.WriteInt32("codigoTabela", this.codigoTabela);
                aSerializer.WriteUtf8String("nomeAmigavel", this.nomeAmigavel);
                aSerializer.WriteBoolean("labelTipoDescricao", this.labelTipoDescricao);
            }
            else {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoCampoTipo", this.codigoCampoTipo);
                aSerializer.WriteInt32("codigoTabela", this.codigoTabela);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.WriteUtf8String("descricaoCampoTipo", this.descricaoCampoTipo);
                aSerializer.WriteBoolean("labelTipoDescricao", this.labelTipoDescricao);
                aSerializer.WriteUtf8String("nomeAmigavel", this.nomeAmigavel);
            }
        }
        
        public metadadosCampos2() {

        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class metadadosCampos_Activator : RemObjects.SDK.TypeActivator {
        
        public metadadosCampos_Activator() {
        }
        
        public override object CreateInstance() {
            return new metadadosCampos2();
        }
    }
    
    /// <summary>
    /// Container record holding an int, a string and an array of metadadosCampos2. It is created
    /// through metadadosTabelas_Activator.
    /// </summary>
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(metadadosTabelas_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class metadadosTabelas2 : RemObjects.SDK.Types.ComplexType {
        
        int __codigo;
        
        string __descricao;
        
        /// <summary>
        /// Null until set or read. The code passes it to the serializer as it is, with no check for
        /// null or an empty array.
        /// </summary>
        metadadosCampos2[] __listaMetaDadosCampos;

        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }

        [RemObjects.SDK.StreamAsAttribute(StreamingFormat.Utf8String)]
        public virtual string descricao {
            get {
                return this.__descricao;
            }
            set {
                this.__descricao = value;
            }
        }

        /// <summary>
        /// The setter stores the array reference it is given, not a copy, so later changes to the
        /// caller's array are visible through this property.
        /// </summary>
        public virtual metadadosCampos2[] listaMetaDadosCampos {
            get {
                return this.__listaMetaDadosCampos;
            }
            set {
                this.__listaMetaDadosCampos = value;
            }
        }

        
        /// <summary>
        /// Both branches use the same order, because the declaration order codigo, descricao,
        /// listaMetaDadosCampos is already alphabetical.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                // Reads the array with the general Read call, passing the type metadadosCampos2[],
                // then casts the result. The type argument tells the serializer which element type
                // to build.
                this.listaMetaDadosCampos = ((metadadosCampos2[])(aSerializer.Read("listaMetaDadosCampos", typeof(metadadosCampos2[]), StreamingFormat.Default)));
            }
            else {
                // Identical to the strict branch. A property added later may need different
                // positions in the two branches.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.listaMetaDadosCampos = ((metadadosCampos2[])(aSerializer.Read("listaMetaDadosCampos", typeof(metadadosCampos2[]), StreamingFormat.Default)));
            }
        }
        
        /// <summary>
        /// Writes codigo, descricao and the array in the one order both branches share. As the
        /// class stands, the RecordStrictOrder check changes nothing here.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
        {
            if ((aSerializer.RecordStrictOrder == true)) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                // Passes the array with its declared type and StreamingFormat.Default. ReadComplex
                // must use the same type and format to get it back.
                aSerializer.Write("listaMetaDadosCampos", this.listaMetaDadosCampos, typeof(metadadosCampos2[]), StreamingFormat.Default);
            }
            else {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.Write("listaMetaDadosCampos", this.listaMetaDadosCampos, typeof(metadadosCampos2[]), StreamingFormat.Default);
            }
        }
        
        public metadadosTabelas2() {

        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class metadadosTabelas_Activator : RemObjects.SDK.TypeActivator {
        
        public metadadosTabelas_Activator() {
        }
        
        /// <summary>
        /// Returns a new metadadosTabelas2 whose listaMetaDadosCampos stays null until ReadComplex
        /// or the setter assigns it.
        /// </summary>
        public override object CreateInstance() {
            return new metadadosTabelas2();
        }
    }
}
