/*
 * Holds the five-integer coordinate record carried in forma2's formasCoordenadas array, together
 * with the activator that lets the SDK create it. The serializer gets an instance from
 * formasCoordenadas_Activator and calls ReadComplex to fill it. WriteComplex streams it back out.
 * Here the strict and name-ordered branches list the same sequence, because the declaration order
 * is already alphabetical.
 */
namespace Client.Web {
    using RemObjects.SDK;
    
    
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(formasCoordenadas_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class formasCoordenadas2 : RemObjects.SDK.Types.ComplexType {
        
        private int __codigo;
        
        /// <summary>
        /// Stored and streamed as given. This class does not relate it to any forma2 instance or
        /// check it against one.
        /// </summary>
        private int __codigoForma;
        
        private int __latitude;
        
        private int __longitude;
        
        /// <summary>
        /// Streamed as given. Nothing here sorts the containing array by this value or checks that
        /// it matches the element's position.
        /// </summary>
        private int __sequencia;
        
        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoForma {
            get {
                return this.__codigoForma;
            }
            set {
                this.__codigoForma = value;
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
        
        public virtual int sequencia {
            get {
                return this.__sequencia;
            }
            set {
                this.__sequencia = value;
            }
        }
        
        /// <summary>
        /// Both branches read codigo, codigoForma, latitude, longitude and sequencia in that order,
        /// because declaration order and name order are the same. If a field is added whose name
        /// does not sort last, the two branches must differ, as they do in forma2.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoForma = aSerializer.ReadInt32("codigoForma");
                this.latitude = aSerializer.ReadInt32("latitude");
                this.longitude = aSerializer.ReadInt32("longitude");
                this.sequencia = aSerializer.ReadInt32("sequencia");
            }
            else {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoForma = aSerializer.ReadInt32("codigoForma");
                this.latitude = aSerializer.ReadInt32("latitude");
                this.longitude = aSerializer.ReadInt32("longitude");
                this.sequencia = aSerializer.ReadInt32("sequencia");
            }
        }
        
        /// <summary>
        /// Writes the five Int32 values in the sequence ReadComplex reads them, whichever branch
        /// RecordStrictOrder selects.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoForma", this.codigoForma);
                aSerializer.WriteInt32("latitude", this.latitude);
                aSerializer.WriteInt32("longitude", this.longitude);
                aSerializer.WriteInt32("sequencia", this.sequencia);
            }
            else {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoForma", this.codigoForma);
                aSerializer.WriteInt32("latitude", this.latitude);
                aSerializer.WriteInt32("longitude", this.longitude);
                aSerializer.WriteInt32("sequencia", this.sequencia);
            }
        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class formasCoordenadas_Activator : RemObjects.SDK.TypeActivator {
        
        /// <summary>
        /// Gives the SDK an empty instance, all fields 0, for ReadComplex to fill.
        /// </summary>
        public override object CreateInstance() {
            return new formasCoordenadas2();
        }
    }
}
