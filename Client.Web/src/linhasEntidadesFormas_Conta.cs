/*
 * Holds a record linking three Int32 values to one embedded forma2, with the activator the SDK
 * uses to construct it. ReadComplex fills the integers and then asks the serializer for a forma2.
 * That object is filled by forma2.ReadComplex, including its own coordinate array, so one call
 * reads three levels of records. WriteComplex follows the same chain outward. RecordStrictOrder
 * picks declaration or name order for the integers, and formaEntidade comes last either way.
 */
namespace Client.Web {
    using RemObjects.SDK;
    
    
    [RemObjects.SDK.RemotableAttribute(ActivatorClass=typeof(linhasEntidadesFormas_Activator))]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class linhasEntidadesFormas2 : RemObjects.SDK.Types.ComplexType {
        
        private int __codigo;
        
        private int __codigoGrupoEntidade;
        
        /// <summary>
        /// Kept separately from formaEntidade. This class neither sets it from formaEntidade.codigo
        /// nor checks that the two agree.
        /// </summary>
        private int __codigoFormas;
        
        /// <summary>
        /// A single nested record, not an array. It is null on a fresh instance until ReadComplex
        /// or a caller assigns it.
        /// </summary>
        private forma2 __formaEntidade;
        
        public virtual int codigo {
            get {
                return this.__codigo;
            }
            set {
                this.__codigo = value;
            }
        }
        
        public virtual int codigoGrupoEntidade {
            get {
                return this.__codigoGrupoEntidade;
            }
            set {
                this.__codigoGrupoEntidade = value;
            }
        }
        
        public virtual int codigoFormas {
            get {
                return this.__codigoFormas;
            }
            set {
                this.__codigoFormas = value;
            }
        }
        
        public virtual forma2 formaEntidade {
            get {
                return this.__formaEntidade;
            }
            set {
                this.__formaEntidade = value;
            }
        }
        
        /// <summary>
        /// Only codigoFormas and codigoGrupoEntidade swap places between the branches, because
        /// "codigoF" sorts before "codigoG".
        /// </summary>
        public override void ReadComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
                this.codigoFormas = aSerializer.ReadInt32("codigoFormas");
                // The serializer creates the nested forma2 and fills it through forma2.ReadComplex
                // before the cast.
                this.formaEntidade = ((forma2)(aSerializer.Read("formaEntidade", typeof(forma2), RemObjects.SDK.StreamingFormat.Default)));
            }
            else {
                this.codigo = aSerializer.ReadInt32("codigo");
                this.codigoFormas = aSerializer.ReadInt32("codigoFormas");
                this.codigoGrupoEntidade = aSerializer.ReadInt32("codigoGrupoEntidade");
                this.formaEntidade = ((forma2)(aSerializer.Read("formaEntidade", typeof(forma2), RemObjects.SDK.StreamingFormat.Default)));
            }
        }
        
        /// <summary>
        /// Writes the same sequences ReadComplex reads. formaEntidade is written last in both
        /// branches, through forma2.WriteComplex.
        /// </summary>
        public override void WriteComplex(RemObjects.SDK.Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoGrupoEntidade", this.codigoGrupoEntidade);
                aSerializer.WriteInt32("codigoFormas", this.codigoFormas);
                aSerializer.Write("formaEntidade", this.formaEntidade, typeof(forma2), RemObjects.SDK.StreamingFormat.Default);
            }
            else {
                aSerializer.WriteInt32("codigo", this.codigo);
                aSerializer.WriteInt32("codigoFormas", this.codigoFormas);
                aSerializer.WriteInt32("codigoGrupoEntidade", this.codigoGrupoEntidade);
                aSerializer.Write("formaEntidade", this.formaEntidade, typeof(forma2), RemObjects.SDK.StreamingFormat.Default);
            }
        }
    }
    
    [RemObjects.SDK.ActivatorAttribute()]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class linhasEntidadesFormas_Activator : RemObjects.SDK.TypeActivator {
        
        /// <summary>
        /// Returns an empty instance whose formaEntidade is null until deserialization fills it.
        /// </summary>
        public override object CreateInstance() {
            return new linhasEntidadesFormas2();
        }
    }
}
