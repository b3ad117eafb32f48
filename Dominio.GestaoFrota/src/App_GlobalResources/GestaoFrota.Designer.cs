namespace Dominio.GestaoFrota.App_GlobalResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GestaoFrota {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GestaoFrota() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dominio.GestaoFrota.App_GlobalResources.GestaoFrota", typeof(GestaoFrota).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A data/hora de início da jornada é maior que a data/hora de fim..
        /// </summary>
        internal static string RespostaDataInicioMaiorDataFim {
            get {
                return ResourceManager.GetString("RespostaDataInicioMaiorDataFim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O veículo já possui a FCV {0} durante o período informado ({1} - {2}). Deseja confirmar a troca?.
        /// </summary>
        internal static string RespostaExisteFcvDurantePeriodoInformado {
            get {
                return ResourceManager.GetString("RespostaExisteFcvDurantePeriodoInformado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Atenção: o veículo possui a FCV {0} próxima ao período informado (chegada prevista {1})..
        /// </summary>
        internal static string RespostaExisteFcvProximaPeridodoInformado {
            get {
                return ResourceManager.GetString("RespostaExisteFcvProximaPeridodoInformado", resourceCulture);
            }
        }
    }
}
