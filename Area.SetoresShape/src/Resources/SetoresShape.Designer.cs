namespace Resources {
    /// <summary>
    ///   Classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "12.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SetoresShape {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SetoresShape() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SetoresShape", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do encadeamento atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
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
        
        internal static string ColunasVisiveisConectado {
            get {
                return ResourceManager.GetString("ColunasVisiveisConectado", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisDataHora {
            get {
                return ResourceManager.GetString("ColunasVisiveisDataHora", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisDescricao {
            get {
                return ResourceManager.GetString("ColunasVisiveisDescricao", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisIdentificador {
            get {
                return ResourceManager.GetString("ColunasVisiveisIdentificador", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisLinha {
            get {
                return ResourceManager.GetString("ColunasVisiveisLinha", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisNumeroSerie {
            get {
                return ResourceManager.GetString("ColunasVisiveisNumeroSerie", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisOperacao {
            get {
                return ResourceManager.GetString("ColunasVisiveisOperacao", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisPlaca {
            get {
                return ResourceManager.GetString("ColunasVisiveisPlaca", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisStatusIgnicao {
            get {
                return ResourceManager.GetString("ColunasVisiveisStatusIgnicao", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisTempoParado {
            get {
                return ResourceManager.GetString("ColunasVisiveisTempoParado", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisTipo {
            get {
                return ResourceManager.GetString("ColunasVisiveisTipo", resourceCulture);
            }
        }
        
        internal static string ColunasVisiveisVelocidade {
            get {
                return ResourceManager.GetString("ColunasVisiveisVelocidade", resourceCulture);
            }
        }
    }
}
