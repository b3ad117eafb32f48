namespace Dominio.Veiculos.App_GlobalResources {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Geral {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Geral() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dominio.Veiculos.App_GlobalResources.Geral", typeof(Geral).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que utilizam esta classe de recurso de tipo de alta segurança.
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
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Aguardando histórico.
        /// </summary>
        internal static string AguardandoHistorico {
            get {
                return ResourceManager.GetString("AguardandoHistorico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Demais FCVS.
        /// </summary>
        internal static string AtivaSemRestricao {
            get {
                return ResourceManager.GetString("AtivaSemRestricao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a FCVs.
        /// </summary>
        internal static string FCV {
            get {
                return ResourceManager.GetString("FCV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Anuladas.
        /// </summary>
        internal static string FCVAnulada {
            get {
                return ResourceManager.GetString("FCVAnulada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Inativas.
        /// </summary>
        internal static string FCVInativa {
            get {
                return ResourceManager.GetString("FCVInativa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Originais.
        /// </summary>
        internal static string FCVOriginal {
            get {
                return ResourceManager.GetString("FCVOriginal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Split.
        /// </summary>
        internal static string FCVSplitada {
            get {
                return ResourceManager.GetString("FCVSplitada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Inativos.
        /// </summary>
        internal static string Inativos {
            get {
                return ResourceManager.GetString("Inativos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Vigência.
        /// </summary>
        internal static string InconformidadeEnlaceVigente {
            get {
                return ResourceManager.GetString("InconformidadeEnlaceVigente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Previsão de chegada.
        /// </summary>
        internal static string InconformidadePrevisaoChegada {
            get {
                return ResourceManager.GetString("InconformidadePrevisaoChegada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Velocidade do Trecho.
        /// </summary>
        internal static string LabelVelocidadeTrecho {
            get {
                return ResourceManager.GetString("LabelVelocidadeTrecho", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Todos.
        /// </summary>
        internal static string Todos {
            get {
                return ResourceManager.GetString("Todos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres traduzida semelhante a Todas as viagens.
        /// </summary>
        internal static string Viagens {
            get {
                return ResourceManager.GetString("Viagens", resourceCulture);
            }
        }
    }
}
