/*
 * Holds a record of four Int32 values and one UTF-8 string, with the activator the SDK calls to
 * create it before ReadComplex fills it. WriteComplex and ReadComplex share two field orders
 * picked by RecordStrictOrder. The strict order is the declaration order, which starts with
 * codigoEntidadeGrupo rather than codigo, so it differs from the name order at almost every
 * position.
 */
namespace Client.Web {
    using RemObjects.SDK;
    
    
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(valoresEntidades_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class valoresEntidades2 : RemObjects.SDK.Types.ComplexType {
        
        private int __codigoEntidadeGrupo;
        
        /// <summary>
        /// The only string field. It is stored as text with no parsing or validation in this class,
        /// whatever kind of value it carries.
        /// </summary>
        private string __valor;
        
        private int __codigoCampo;
        
        private int __codigo;
        
        private int __codigoPkPai;
        
        public virtual int codigoEntidadeGrupo {
            get {
                return this.__codigoEntidadeGrupo;
            }
            set {
                this.__codigoEntidadeGrupo = value;
            }
        }
        
        /// <summary>
        /// The UTF-8 StreamAs marking matches the ReadUtf8String/WriteUtf8String calls used for
        /// valor in both methods.
        /// </summary>
        [RemObjects.SDK.StreamAsAttribute((RemObjects.SDK.StreamingFormat.Utf8String))]
        public virtual string valor {
            get {
                return this.__valor;
            }
            set {
                this.__valor = value;
            }
        }
        
        public virtual int codigoCampo {
            get {
                return this.__codigoCampo;
            }
            set {
                this.__codigoCampo = value;
            }
        }
        
        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoPkPai {
            get {
                return this.__codigoPkPai;
            }
            set {
                this.__codigoPkPai = value;
            }
        }
        
        /// <summary>
        /// Strict order is codigoEntidadeGrupo, valor, codigoCampo, codigo, codigoPkPai. Name order
        /// is codigo, codigoCampo, codigoEntidadeGrupo, codigoPkPai, valor. Reading relies on the
        /// same flag value used when writing so the two sequences line up.
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                this.codigoEntidadeGrupo = aSerializer.ReadInt32("codigoEntidadeGrupo");
                this.valor = aSerializer.ReadUtf8String("valor");
                this.codigoCampo = aSerializer.ReadInt32("codigoCampo");
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoPkPai = aSerializer.ReadInt32("codigoPkPai");
            }
            else {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoCampo = aSerializer.ReadInt32("codigoCampo");
                this.codigoEntidadeGrupo = aSerializer.ReadInt32("codigoEntidadeGrupo");
                this.codigoPkPai = aSerializer.ReadInt32("codigoPkPai");
                this.valor = aSerializer.ReadUtf8String("valor");
            }
        }
        
        /// <summary>
        /// Writes the five fields in the two sequences ReadComplex expects. valor moves from second
        /// place in strict order to last place in name order.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteInt32("codigoEntidadeGrupo", this.codigoEntidadeGrupo);
                aSerializer.WriteUtf8String("valor", this.valor);
                aSerializer.WriteInt32("codigoCampo", this.codigoCampo);
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoPkPai", this.codigoPkPai);
            }
            else {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoCampo", this.codigoCampo);
                aSerializer.WriteInt32("codigoEntidadeGrupo", this.codigoEntidadeGrupo);
                aSerializer.WriteInt32("codigoPkPai", this.codigoPkPai);
                aSerializer.WriteUtf8String("valor", this.valor);
            }
        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class valoresEntidades_Activator : RemObjects.SDK.TypeActivator {
        
        /// <summary>
        /// Returns an empty instance with zeroed integers and a null valor, to be filled by
        /// ReadComplex.
        /// </summary>
        public override object CreateInstance() {
            return new valoresEntidades2();
        }
    }
}
