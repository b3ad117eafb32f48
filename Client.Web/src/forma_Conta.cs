/*
 * Holds one record of eleven scalar values plus an array of formasCoordenadas2 elements, and
 * supplies the activator the SDK uses to create it. To receive a forma2, the SDK gets an empty
 * instance from forma_Activator and then calls ReadComplex to fill every property from the stream.
 * To send one, it calls WriteComplex. Both methods pick one of two field orders from the
 * serializer's RecordStrictOrder flag, and for a given flag the read order must match the write
 * order. The coordinate array goes back to the serializer, which streams each element through
 * formasCoordenadas2's own ReadComplex and WriteComplex.
 */
namespace Client.Web {
    using RemObjects.SDK;
    
    
    /// <summary>
    /// The attribute ties this type to forma_Activator, so the SDK can get an empty forma2 before
    /// deserializing into it.
    /// </summary>
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(forma_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class forma2 : RemObjects.SDK.Types.ComplexType {
        
        /// <summary>
        /// Each backing field is assigned in both branches of ReadComplex and written in both
        /// branches of WriteComplex. A new field needs all four entries, placed consistently, or it
        /// will not travel with the record.
        /// </summary>
        private int __codigo;
        
        private string __descricao;
        
        private string __identificador;
        
        private string __cor;
        
        /// <summary>
        /// Coordinates and radius are plain 32-bit integers streamed with ReadInt32/WriteInt32.
        /// This class does no conversion or range check on them.
        /// </summary>
        private int __centroLatitude;
        
        private int __centroLongitude;
        
        private int __raio;
        
        private int __tipo;
        
        private int __icone;
        
        private int __nivelZoom;
        
        private string __extensaoIcone;
        
        /// <summary>
        /// Null on a fresh instance until ReadComplex or a caller assigns it. It is streamed with
        /// its declared array type so the serializer knows the element type.
        /// </summary>
        private formasCoordenadas2[] __formasCoordenadas;
        
        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }
        
        /// <summary>
        /// The UTF-8 StreamAs marking matches the ReadUtf8String/WriteUtf8String calls used for
        /// this property, so keep the attribute and the calls in step.
        /// </summary>
        [RemObjects.SDK.StreamAsAttribute((RemObjects.SDK.StreamingFormat.Utf8String))]
        public virtual string descricao {
            get {
                return this.__descricao;
            }
            set {
                this.__descricao = value;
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
        public virtual string cor {
            get {
                return this.__cor;
            }
            set {
                this.__cor = value;
            }
        }
        
        public virtual int centroLatitude {
            get {
                return this.__centroLatitude;
            }
            set {
                this.__centroLatitude = value;
            }
        }
        
        public virtual int centroLongitude {
            get {
                return this.__centroLongitude;
            }
            set {
                this.__centroLongitude = value;
            }
        }
        
        public virtual int raio {
            get {
                return this.__raio;
            }
            set {
                this.__raio = value;
            }
        }
        
        public virtual int tipo {
            get {
                return this.__tipo;
            }
            set {
                this.__tipo = value;
            }
        }
        
        public virtual int icone {
            get {
                return this.__icone;
            }
            set {
                this.__icone = value;
            }
        }
        
        public virtual int nivelZoom {
            get {
                return this.__nivelZoom;
            }
            set {
                this.__nivelZoom = value;
            }
        }
        
        [RemObjects.SDK.StreamAsAttribute((RemObjects.SDK.StreamingFormat.Utf8String))]
        public virtual string extensaoIcone {
            get {
                return this.__extensaoIcone;
            }
            set {
                this.__extensaoIcone = value;
            }
        }
        
        /// <summary>
        /// The getter returns the stored array itself, not a copy, so changes made to its elements
        /// through it show up in this instance.
        /// </summary>
        public virtual formasCoordenadas2[] formasCoordenadas {
            get {
                return this.__formasCoordenadas;
            }
            set {
                this.__formasCoordenadas = value;
            }
        }
        
        /// <summary>
        /// Fills every property from the serializer. With RecordStrictOrder set, fields are read in
        /// declaration order (codigo first, formasCoordenadas last). Otherwise they are read in
        /// name order (centroLatitude first, tipo last). Each branch must mirror the matching
        /// branch of WriteComplex, because the values are taken from the stream in sequence.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.cor = aSerializer.ReadUtf8String("cor");
                this.centroLatitude = aSerializer.ReadInt32("centroLatitude");
                this.centroLongitude = aSerializer.ReadInt32("centroLongitude");
                this.raio = aSerializer.ReadInt32("raio");
                this.tipo = aSerializer.ReadInt32("tipo");
                this.icone = aSerializer.ReadInt32("icone");
                this.nivelZoom = aSerializer.ReadInt32("nivelZoom");
                this.extensaoIcone = aSerializer.ReadUtf8String("extensaoIcone");
                // The generic Read returns object. The cast relies on the serializer building the
                // array for the type passed here.
                this.formasCoordenadas = ((formasCoordenadas2[])(aSerializer.Read("formasCoordenadas", typeof(formasCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default)));
            }
            else {
                // Name-ordered branch: centroLatitude comes before codigo because "ce" sorts
                // before "co", and formasCoordenadas falls between extensaoIcone and icone.
                this.centroLatitude = aSerializer.ReadInt32("centroLatitude");
                this.centroLongitude = aSerializer.ReadInt32("centroLongitude");
                this.codigo = aSerializer.ReadInt32("codigo");
                this.cor = aSerializer.ReadUtf8String("cor");
                this.descricao = aSerializer.ReadUtf8String("descricao");
                this.extensaoIcone = aSerializer.ReadUtf8String("extensaoIcone");
                this.formasCoordenadas = ((formasCoordenadas2[])(aSerializer.Read("formasCoordenadas", typeof(formasCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default)));
                this.icone = aSerializer.ReadInt32("icone");
                this.identificador = aSerializer.ReadUtf8String("identificador");
                this.nivelZoom = aSerializer.ReadInt32("nivelZoom");
                this.raio = aSerializer.ReadInt32("raio");
                this.tipo = aSerializer.ReadInt32("tipo");
            }
        }
        
        /// <summary>
        /// Mirrors ReadComplex, using the same two orders selected by the same flag. Writing and
        /// reading back with the same RecordStrictOrder setting restores all twelve fields.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteUtf8String("cor", this.cor);
                aSerializer.WriteInt32("centroLatitude", this.centroLatitude);
                aSerializer.WriteInt32("centroLongitude", this.centroLongitude);
                aSerializer.WriteInt32("raio", this.raio);
                aSerializer.WriteInt32("tipo", this.tipo);
                aSerializer.WriteInt32("icone", this.icone);
                aSerializer.WriteInt32("nivelZoom", this.nivelZoom);
                aSerializer.WriteUtf8String("extensaoIcone", this.extensaoIcone);
                // The array goes through the generic Write with its declared type, so each element
                // is written by formasCoordenadas2.WriteComplex.
                aSerializer.Write("formasCoordenadas", this.formasCoordenadas, typeof(formasCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default);
            }
            else {
                // A field added to the class must go here at its alphabetical position, and at the
                // same position in the else branch of ReadComplex.
                aSerializer.WriteInt32("centroLatitude", this.centroLatitude);
                aSerializer.WriteInt32("centroLongitude", this.centroLongitude);
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteUtf8String("cor", this.cor);
                aSerializer.WriteUtf8String("descricao", this.descricao);
                aSerializer.WriteUtf8String("extensaoIcone", this.extensaoIcone);
                aSerializer.Write("formasCoordenadas", this.formasCoordenadas, typeof(formasCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default);
                aSerializer.WriteInt32("icone", this.icone);
                aSerializer.WriteUtf8String("identificador", this.identificador);
                aSerializer.WriteInt32("nivelZoom", this.nivelZoom);
                aSerializer.WriteInt32("raio", this.raio);
                aSerializer.WriteInt32("tipo", this.tipo);
            }
        }
    }
    
    /// <summary>
    /// Named by forma2's RemotableAttribute. Its only job is to give the SDK a new, empty forma2.
    /// </summary>
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class forma_Activator : RemObjects.SDK.TypeActivator {
        
        /// <summary>
        /// Returns a fresh instance with default values (0 for ints, null for the strings and the
        /// array). ReadComplex then overwrites each of them.
        /// </summary>
        public override object CreateInstance() {
            return new forma2();
        }
    }
}
