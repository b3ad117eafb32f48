namespace Resources {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "12.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SinoticoDetalhesVeiculos {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SinoticoDetalhesVeiculos() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenado em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SinoticoDetalhesVeiculos", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que utilizam essa classe de recurso de tipo de alta segurança.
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
        ///   Procura uma cadeia de caracteres localizada semelhante a Inválidos.
        /// </summary>
        internal static string aba_alarmes_invalidos {
            get {
                return ResourceManager.GetString("aba_alarmes_invalidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Pendentes.
        /// </summary>
        internal static string aba_alarmes_pendentes {
            get {
                return ResourceManager.GetString("aba_alarmes_pendentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratados.
        /// </summary>
        internal static string aba_alarmes_validos {
            get {
                return ResourceManager.GetString("aba_alarmes_validos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Abonar.
        /// </summary>
        internal static string Abonar {
            get {
                return ResourceManager.GetString("Abonar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Alarme em tratamento no momento.
        /// </summary>
        internal static string alarme_em_tratamento {
            get {
                return ResourceManager.GetString("alarme_em_tratamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Erro ao carregar dados do filtro..
        /// </summary>
        internal static string erro_carregar_filtro {
            get {
                return ResourceManager.GetString("erro_carregar_filtro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Erro ao carregar veículo.
        /// </summary>
        internal static string erro_carregar_veiculo {
            get {
                return ResourceManager.GetString("erro_carregar_veiculo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Impossível recuperar os dados do usuário..
        /// </summary>
        internal static string impossivel_recuperar_usuario {
            get {
                return ResourceManager.GetString("impossivel_recuperar_usuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Impossível tratar alarme no momento..
        /// </summary>
        internal static string impossivel_tratar_alarme {
            get {
                return ResourceManager.GetString("impossivel_tratar_alarme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Justificativas.
        /// </summary>
        internal static string Justificativas {
            get {
                return ResourceManager.GetString("Justificativas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Menu.
        /// </summary>
        internal static string menu {
            get {
                return ResourceManager.GetString("menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Histórico.
        /// </summary>
        internal static string menu_historico {
            get {
                return ResourceManager.GetString("menu_historico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Até: .
        /// </summary>
        internal static string menu_historico_ate {
            get {
                return ResourceManager.GetString("menu_historico_ate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a De: .
        /// </summary>
        internal static string menu_historico_de {
            get {
                return ResourceManager.GetString("menu_historico_de", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Penalizar.
        /// </summary>
        internal static string Penalizar {
            get {
                return ResourceManager.GetString("Penalizar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Alarmes.
        /// </summary>
        internal static string tabela_alarmes {
            get {
                return ResourceManager.GetString("tabela_alarmes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Data.
        /// </summary>
        internal static string tabela_alarmes_data_hora {
            get {
                return ResourceManager.GetString("tabela_alarmes_data_hora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Descrição.
        /// </summary>
        internal static string tabela_alarmes_descricao {
            get {
                return ResourceManager.GetString("tabela_alarmes_descricao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratar.
        /// </summary>
        internal static string tabela_alarmes_editar {
            get {
                return ResourceManager.GetString("tabela_alarmes_editar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a i.
        /// </summary>
        internal static string tabela_alarmes_informacoes_adicionais {
            get {
                return ResourceManager.GetString("tabela_alarmes_informacoes_adicionais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Motorista.
        /// </summary>
        internal static string tabela_alarmes_motorista {
            get {
                return ResourceManager.GetString("tabela_alarmes_motorista", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Visualizar.
        /// </summary>
        internal static string tabela_alarmes_visualizar {
            get {
                return ResourceManager.GetString("tabela_alarmes_visualizar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a O Total de alarmes excede o valor limite da tela..
        /// </summary>
        internal static string total_alarmes_excedido {
            get {
                return ResourceManager.GetString("total_alarmes_excedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratamento do alarme falhou, tente novamente..
        /// </summary>
        internal static string tratamento_alarme_erro {
            get {
                return ResourceManager.GetString("tratamento_alarme_erro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratamento realizado com sucesso..
        /// </summary>
        internal static string tratamento_alarme_sucesso {
            get {
                return ResourceManager.GetString("tratamento_alarme_sucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratar Alarmes.
        /// </summary>
        internal static string tratar_alarmes {
            get {
                return ResourceManager.GetString("tratar_alarmes", resourceCulture);
            }
        }
    }
}
