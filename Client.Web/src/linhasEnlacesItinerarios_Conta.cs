/*
 * Holds a record of fourteen properties: integer identifiers, three UTF-8 strings, a total
 * distance, four tolerance values, and two nested arrays. One array holds
 * linhasEnlacesItinerariosPontosOnibus2 elements and the other holds
 * linhasEnlacesItinerariosCoordenadas2 points. The SDK creates an empty instance through
 * linhasEnlacesItinerarios_Activator, ReadComplex fills it, and WriteComplex streams it out. Each
 * nested array is passed to the serializer with its declared type, and the serializer streams
 * every element with that element type's own methods. RecordStrictOrder chooses declaration order
 * or case-insensitive name order, and reads must mirror writes for each choice.
 */
namespace Client.Web {
    using RemObjects.SDK;
    
    
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasEnlacesItinerarios_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class linhasEnlacesItinerarios2 : RemObjects.SDK.Types.ComplexType {
        
        private int __codigo;
        
        private int __codigoLinha;
        
        /// <summary>
        /// In name order this field is handled after codigoTerminalFim ("F" sorts before "I"),
        /// which is the reverse of declaration order.
        /// </summary>
        private int __codigoTerminalInicio;
        
        private int __codigoTerminalFim;
        
        private string __identificador;
        
        private string __descricao;
        
        /// <summary>
        /// Stored and streamed as given. This class does not derive it from, or check it against,
        /// the distances in the coordinate list.
        /// </summary>
        private int __distanciaTotalMetros;
        
        /// <summary>
        /// An array reference, null on a fresh instance. The getter returns the same array rather
        /// than a copy.
        /// </summary>
        private linhasEnlacesItinerariosPontosOnibus2[] __listaLinhasEnlaceViasPontosOnibus;
        
        /// <summary>
        /// Its elements are linhasEnlacesItinerariosCoordenadas2 records, each streamed by that
        /// type's ReadComplex and WriteComplex.
        /// </summary>
        private linhasEnlacesItinerariosCoordenadas2[] __listaLinhasEnlaceViasItinerariosCoordenadas;
        
        /// <summary>
        /// The four tolerance values are plain Int32s with no range or sign check in this class.
        /// </summary>
        private int __toleranciaChegadaAdiantada;
        
        private int __toleranciaChegadaAtrasada;
        
        private int __toleranciaSaidaAdiantada;
        
        private int __toleranciaSaidaAtrasada;
        
        /// <summary>
        /// The name passed to the serializer for this field is "Plataforma" in both methods, and it
        /// must stay identical between read and write. Its capital letter is what shows the name
        /// order is case-insensitive.
        /// </summary>
        private string __Plataforma;
        
        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoLinha {
            get {
                return this.__codigoLinha;
            }
            set {
                this.__codigoLinha = value;
            }
        }
        
        public virtual int codigoTerminalInicio {
            get {
                return this.__codigoTerminalInicio;
            }
            set {
                this.__codigoTerminalInicio = value;
            }
        }
        
        public virtual int codigoTerminalFim {
            get {
                return this.__codigoTerminalFim;
            }
            set {
                this.__codigoTerminalFim = value;
            }
        }
        
        [RemObjects.SDK.StreamAsAttribute((RemObjects.SDK.StreamingFormat.Utf8String))]
        public virtual string identificador {
            get {
                return this.__identificador;
            }
            set {
                this.__identificador = value;
            }
        }
        
        [RemObjects.SDK.StreamAsAttribute((RemObjects.SDK.StreamingFormat.Utf8String))]
        public virtual string descricao {
            get {
                return this.__descricao;
            }
            set {
                this.__descricao = value;
            }
        }
        
        public virtual int distanciaTotalMetros {
            get {
                return this.__distanciaTotalMetros;
            }
            set {
                this.__distanciaTotalMetros = value;
            }
        }
        
        public virtual linhasEnlacesItinerariosPontosOnibus2[] listaLinhasEnlaceViasPontosOnibus {
            get {
                return this.__listaLinhasEnlaceViasPontosOnibus;
            }
            set {
                this.__listaLinhasEnlaceViasPontosOnibus = value;
            }
        }
        
        public virtual linhasEnlacesItinerariosCoordenadas2[] listaLinhasEnlaceViasItinerariosCoordenadas {
            get {
                return this.__listaLinhasEnlaceViasItinerariosCoordenadas;
            }
            set {
                this.__listaLinhasEnlaceViasItinerariosCoordenadas = value;
            }
        }
        
        public virtual int toleranciaChegadaAdiantada {
            get {
                return this.__toleranciaChegadaAdiantada;
            }
            set {
                this.__toleranciaChegadaAdiantada = value;
            }
        }
        
        public virtual int toleranciaChegadaAtrasada {
            get {
                return this.__toleranciaChegadaAtrasada;
            }
            set {
                this.__toleranciaChegadaAtrasada = value;
            }
        }
        
        public virtual int toleranciaSaidaAdiantada {
            get {
                return this.__toleranciaSaidaAdiantada;
            }
            set {
                this.__toleranciaSaidaAdiantada = value;
            }
        }
        
        public virtual int toleranciaSaidaAtrasada {
            get {
                return this.__toleranciaSaidaAtrasada;
            }
            set {
                this.__toleranciaSaidaAtrasada = value;
            }
        }
        
        [RemObjects.SDK.StreamAsAttribute((RemObjects.SDK.StreamingFormat.Utf8String))]
        public virtual string Plataforma {
            get {
                return this.__Plataforma;
            }
            set {
                this.__Plataforma = value;
            }
        }
        
        /// <summary>
        /// Fills all fourteen properties. The strict branch follows declaration order. The else
        /// branch follows case-insensitive name order and must line up with the else branch of
        /// WriteComplex item for item.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoLinha = aSerializer.ReadInt32("codigoLinha");
                this.codigoTerminalInicio = aSerializer.ReadInt32("codigoTerminalInicio");
                this.codigoTerminalFim = aSerializer.ReadInt32("codigoTerminalFim");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.distanciaTotalMetros = aSerializer.ReadInt32("distanciaTotalMetros");
                // Generic Read with the declared array type. The serializer builds each element
                // through the element type's activator and ReadComplex, and the result is cast
                // back to the typed array.
                this.listaLinhasEnlaceViasPontosOnibus = ((linhasEnlacesItinerariosPontosOnibus2[])(aSerializer.Read("listaLinhasEnlaceViasPontosOnibus", typeof(linhasEnlacesItinerariosPontosOnibus2[]), RemObjects.SDK.StreamingFormat.Default)));
                this.listaLinhasEnlaceViasItinerariosCoordenadas = ((linhasEnlacesItinerariosCoordenadas2[])(aSerializer.Read("listaLinhasEnlaceViasItinerariosCoordenadas", typeof(linhasEnlacesItinerariosCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default)));
                this.toleranciaChegadaAdiantada = aSerializer.ReadInt32("toleranciaChegadaAdiantada");
                this.toleranciaChegadaAtrasada = aSerializer.ReadInt32("toleranciaChegadaAtrasada");
                this.toleranciaSaidaAdiantada = aSerializer.ReadInt32("toleranciaSaidaAdiantada");
                this.toleranciaSaidaAtrasada = aSerializer.ReadInt32("toleranciaSaidaAtrasada");
                this.Plataforma = aSerializer.ReadUtf8String("Plataforma");
            }
            else {
                // Name order ignores case. That puts Plataforma between
                // listaLinhasEnlaceViasPontosOnibus and toleranciaChegadaAdiantada, whereas an
                // ordinal comparison would place the capital P ahead of codigo.
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoLinha = aSerializer.ReadInt32("codigoLinha");
                this.codigoTerminalFim = aSerializer.ReadInt32("codigoTerminalFim");
                this.codigoTerminalInicio = aSerializer.ReadInt32("codigoTerminalInicio");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.distanciaTotalMetros = aSerializer.ReadInt32("distanciaTotalMetros");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                // In name order the coordinate list ("...ViasI...") comes before the stop list
                // ("...ViasP..."), which is the reverse of strict order.
                this.listaLinhasEnlaceViasItinerariosCoordenadas = ((linhasEnlacesItinerariosCoordenadas2[])(aSerializer.Read("listaLinhasEnlaceViasItinerariosCoordenadas", typeof(linhasEnlacesItinerariosCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default)));
                this.listaLinhasEnlaceViasPontosOnibus = ((linhasEnlacesItinerariosPontosOnibus2[])(aSerializer.Read("listaLinhasEnlaceViasPontosOnibus", typeof(linhasEnlacesItinerariosPontosOnibus2[]), RemObjects.SDK.StreamingFormat.Default)));
                this.Plataforma = aSerializer.ReadUtf8String("Plataforma");
                this.toleranciaChegadaAdiantada = aSerializer.ReadInt32("toleranciaChegadaAdiantada");
                this.toleranciaChegadaAtrasada = aSerializer.ReadInt32("toleranciaChegadaAtrasada");
                this.toleranciaSaidaAdiantada = aSerializer.ReadInt32("toleranciaSaidaAdiantada");
                this.toleranciaSaidaAtrasada = aSerializer.ReadInt32("toleranciaSaidaAtrasada");
            }
        }
        
        /// <summary>
        /// Writes in the two orders ReadComplex reads, chosen by the same RecordStrictOrder flag.
        /// Moving a line in one method without the same move in the other would misalign every
        /// later field.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoLinha", this.codigoLinha);
                aSerializer.WriteInt32("codigoTerminalInicio", this.codigoTerminalInicio);
                aSerializer.WriteInt32("codigoTerminalFim", this.codigoTerminalFim);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.WriteInt32("distanciaTotalMetros", this.distanciaTotalMetros);
                // The nested arrays are written with their declared types, so each element goes
                // through its own type's WriteComplex.
                aSerializer.Write("listaLinhasEnlaceViasPontosOnibus", this.listaLinhasEnlaceViasPontosOnibus, typeof(linhasEnlacesItinerariosPontosOnibus2[]), RemObjects.SDK.StreamingFormat.Default);
                aSerializer.Write("listaLinhasEnlaceViasItinerariosCoordenadas", this.listaLinhasEnlaceViasItinerariosCoordenadas, typeof(linhasEnlacesItinerariosCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default);
                aSerializer.WriteInt32("toleranciaChegadaAdiantada", this.toleranciaChegadaAdiantada);
                aSerializer.WriteInt32("toleranciaChegadaAtrasada", this.toleranciaChegadaAtrasada);
                aSerializer.WriteInt32("toleranciaSaidaAdiantada", this.toleranciaSaidaAdiantada);
                aSerializer.WriteInt32("toleranciaSaidaAtrasada", this.toleranciaSaidaAtrasada);
                aSerializer.WriteUtf8String("Plataforma", this.Plataforma);
            }
            else {
                // A new field must be inserted here at its case-insensitive alphabetical position,
                // and at the same position in the else branch of ReadComplex.
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoLinha", this.codigoLinha);
                aSerializer.WriteInt32("codigoTerminalFim", this.codigoTerminalFim);
                aSerializer.WriteInt32("codigoTerminalInicio", this.codigoTerminalInicio);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.WriteInt32("distanciaTotalMetros", this.distanciaTotalMetros);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.Write("listaLinhasEnlaceViasItinerariosCoordenadas", this.listaLinhasEnlaceViasItinerariosCoordenadas, typeof(linhasEnlacesItinerariosCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default);
                aSerializer.Write("listaLinhasEnlaceViasPontosOnibus", this.listaLinhasEnlaceViasPontosOnibus, typeof(linhasEnlacesItinerariosPontosOnibus2[]), RemObjects.SDK.StreamingFormat.Default);
                aSerializer.WriteUtf8String("Plataforma", this.Plataforma);
                aSerializer.WriteInt32("toleranciaChegadaAdiantada", this.toleranciaChegadaAdiantada);
                aSerializer.WriteInt32("toleranciaChegadaAtrasada", this.toleranciaChegadaAtrasada);
                aSerializer.WriteInt32("toleranciaSaidaAdiantada", this.toleranciaSaidaAdiantada);
                aSerializer.WriteInt32("toleranciaSaidaAtrasada", this.toleranciaSaidaAtrasada);
            }
        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class linhasEnlacesItinerarios_Activator : RemObjects.SDK.TypeActivator {
        
        /// <summary>
        /// Hands the SDK an empty instance. Its arrays and strings stay null until ReadComplex
        /// assigns them.
        /// </summary>
        public override object CreateInstance() {
            return new linhasEnlacesItinerarios2();
        }
    }
}
