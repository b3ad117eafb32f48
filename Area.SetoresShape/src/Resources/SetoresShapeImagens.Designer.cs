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
    internal class SetoresShapeImagens {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SetoresShapeImagens() {
        }

        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SetoresShapeImagens", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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

        internal static string colorwheel {
            get {
                return ResourceManager.GetString("colorwheel", resourceCulture);
            }
        }

        internal static string Forma1Retangulo {
            get {
                return ResourceManager.GetString("Forma1Retangulo", resourceCulture);
            }
        }

        internal static string Forma2RetanguloPequeno {
            get {
                return ResourceManager.GetString("Forma2RetanguloPequeno", resourceCulture);
            }
        }

        internal static string Forma3Circulo {
            get {
                return ResourceManager.GetString("Forma3Circulo", resourceCulture);
            }
        }

        internal static string icon_dir_estatistica {
            get {
                return ResourceManager.GetString("icon_dir_estatistica", resourceCulture);
            }
        }

        internal static string icon_exclamation {
            get {
                return ResourceManager.GetString("icon_exclamation", resourceCulture);
            }
        }

        internal static string icon_filter {
            get {
                return ResourceManager.GetString("icon_filter", resourceCulture);
            }
        }

        internal static string icon_menu {
            get {
                return ResourceManager.GetString("icon_menu", resourceCulture);
            }
        }

        internal static string Padrao {
            get {
                return ResourceManager.GetString("Padrao", resourceCulture);
            }
        }

        internal static string PadraoParado {
            get {
                return ResourceManager.GetString("PadraoParado", resourceCulture);
            }
        }

        internal static string PontoParada {
            get {
                return ResourceManager.GetString("PontoParada", resourceCulture);
            }
        }
    }
}
