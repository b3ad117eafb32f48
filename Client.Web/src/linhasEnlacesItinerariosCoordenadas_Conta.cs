/*
 * Holds a point record streamed as an element of linhasEnlacesItinerarios2's coordinate list. It
 * carries seven Int32 values and one double, plus the activator the SDK uses to create it. The SDK
 * gets an empty instance from the activator, fills it through ReadComplex, and sends it through
 * WriteComplex. RecordStrictOrder selects declaration order or name order, and for the same flag
 * value the read and write sequences must match.
 */
namespace Client.Web {
    using RemObjects.SDK;
    
    
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasEnlacesItinerariosCoordenadas_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class linhasEnlacesItinerariosCoordenadas2 : RemObjects.SDK.Types.ComplexType {
        
        private int __codigo;
        
        private int __codigoEnlace;
        
        private int __latitude;
        
        private int __longitude;
        
        /// <summary>
        /// Int32, so it holds whole numbers only. distanticaPercentual, declared next, is the only
        /// floating-point field in the record.
        /// </summary>
        private int __distanciaMetros;
        
        /// <summary>
        /// The only double here. It is read with ReadDouble and written with WriteDouble, so
        /// changing its type means changing both calls in both branches.
        /// </summary>
        private double __distanticaPercentual;
        
        private int __sequencia;
        
        /// <summary>
        /// Declared last, so it comes last in strict order. In name order it moves up to third,
        /// right after codigoEnlace.
        /// </summary>
        private int __codigoRotograma;
        
        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoEnlace {
            get {
                return this.__codigoEnlace;
            }
            set {
                this.__codigoEnlace = value;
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
        
        public virtual int distanciaMetros {
            get {
                return this.__distanciaMetros;
            }
            set {
                this.__distanciaMetros = value;
            }
        }
        
        public virtual double distanticaPercentual {
            get {
                return this.__distanticaPercentual;
            }
            set {
                this.__distanticaPercentual = value;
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
        
        public virtual int codigoRotograma {
            get {
                return this.__codigoRotograma;
            }
            set {
                this.__codigoRotograma = value;
            }
        }
        
        /// <summary>
        /// Strict order follows the field declarations. In the else branch, codigoRotograma comes
        /// third because "codigoR" sorts after "codigoE" but before "distancia...", and sequencia
        /// comes last.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoEnlace = aSerializer.ReadInt32("codigoEnlace");
                this.latitude = aSerializer.ReadInt32("latitude");
                this.longitude = aSerializer.ReadInt32("longitude");
                this.distanciaMetros = aSerializer.ReadInt32("distanciaMetros");
                // Must stay a double read so it matches WriteDouble at the same position in
                // WriteComplex.
                this.distanticaPercentual = aSerializer.ReadDouble("distanticaPercentual");
                this.sequencia = aSerializer.ReadInt32("sequencia");
                this.codigoRotograma = aSerializer.ReadInt32("codigoRotograma");
            }
            else {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoEnlace = aSerializer.ReadInt32("codigoEnlace");
                this.codigoRotograma = aSerializer.ReadInt32("codigoRotograma");
                this.distanciaMetros = aSerializer.ReadInt32("distanciaMetros");
                this.distanticaPercentual = aSerializer.ReadDouble("distanticaPercentual");
                this.latitude = aSerializer.ReadInt32("latitude");
                this.longitude = aSerializer.ReadInt32("longitude");
                this.sequencia = aSerializer.ReadInt32("sequencia");
            }
        }
        
        /// <summary>
        /// Writes in the same two orders ReadComplex expects for each value of RecordStrictOrder.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoEnlace", this.codigoEnlace);
                aSerializer.WriteInt32("latitude", this.latitude);
                aSerializer.WriteInt32("longitude", this.longitude);
                aSerializer.WriteInt32("distanciaMetros", this.distanciaMetros);
                aSerializer.WriteDouble("distanticaPercentual", this.distanticaPercentual);
                aSerializer.WriteInt32("sequencia", this.sequencia);
                aSerializer.WriteInt32("codigoRotograma", this.codigoRotograma);
            }
            else {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoEnlace", this.codigoEnlace);
                aSerializer.WriteInt32("codigoRotograma", this.codigoRotograma);
                aSerializer.WriteInt32("distanciaMetros", this.distanciaMetros);
                aSerializer.WriteDouble("distanticaPercentual", this.distanticaPercentual);
                aSerializer.WriteInt32("latitude", this.latitude);
                aSerializer.WriteInt32("longitude", this.longitude);
                aSerializer.WriteInt32("sequencia", this.sequencia);
            }
        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class linhasEnlacesItinerariosCoordenadas_Activator : RemObjects.SDK.TypeActivator {
        
        /// <summary>
        /// Returns a new record with zeroed fields, to be filled by ReadComplex.
        /// </summary>
        public override object CreateInstance() {
            return new linhasEnlacesItinerariosCoordenadas2();
        }
    }
}
