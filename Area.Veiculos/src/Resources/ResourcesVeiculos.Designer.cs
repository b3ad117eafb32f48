namespace Resources {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourcesVeiculos {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcesVeiculos() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenado em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ResourcesVeiculos", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        ///   Procura uma cadeia de caracteres localizada semelhante a O Total de alarmes em tratamento no momento é maior que {0}. Deseja Continuar?.
        /// </summary>
        internal static string Alarmes_Em_Tratamento {
            get {
                return ResourceManager.GetString("Alarmes_Em_Tratamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Grupos e Controles.
        /// </summary>
        internal static string ColunasGruposControle {
            get {
                return ResourceManager.GetString("ColunasGruposControle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Alarme.
        /// </summary>
        internal static string ColunasVisiveisAlarmesPendentes {
            get {
                return ResourceManager.GetString("ColunasVisiveisAlarmesPendentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Conectado.
        /// </summary>
        internal static string ColunasVisiveisConectado {
            get {
                return ResourceManager.GetString("ColunasVisiveisConectado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Data/Hora.
        /// </summary>
        internal static string ColunasVisiveisDataHora {
            get {
                return ResourceManager.GetString("ColunasVisiveisDataHora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Descrição.
        /// </summary>
        internal static string ColunasVisiveisDescricao {
            get {
                return ResourceManager.GetString("ColunasVisiveisDescricao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Identificador.
        /// </summary>
        internal static string ColunasVisiveisIdentificador {
            get {
                return ResourceManager.GetString("ColunasVisiveisIdentificador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Linha.
        /// </summary>
        internal static string ColunasVisiveisLinha {
            get {
                return ResourceManager.GetString("ColunasVisiveisLinha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Motorista.
        /// </summary>
        internal static string ColunasVisiveisMotorista {
            get {
                return ResourceManager.GetString("ColunasVisiveisMotorista", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Número de Série.
        /// </summary>
        internal static string ColunasVisiveisNumeroSerie {
            get {
                return ResourceManager.GetString("ColunasVisiveisNumeroSerie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Operação.
        /// </summary>
        internal static string ColunasVisiveisOperacao {
            get {
                return ResourceManager.GetString("ColunasVisiveisOperacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Placa.
        /// </summary>
        internal static string ColunasVisiveisPlaca {
            get {
                return ResourceManager.GetString("ColunasVisiveisPlaca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Status Ignição.
        /// </summary>
        internal static string ColunasVisiveisStatusIgnicao {
            get {
                return ResourceManager.GetString("ColunasVisiveisStatusIgnicao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tipo.
        /// </summary>
        internal static string ColunasVisiveisTipo {
            get {
                return ResourceManager.GetString("ColunasVisiveisTipo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Velocidade.
        /// </summary>
        internal static string ColunasVisiveisVelocidade {
            get {
                return ResourceManager.GetString("ColunasVisiveisVelocidade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Configurações.
        /// </summary>
        internal static string ConfiguracoesOperacoesVeiculosNome {
            get {
                return ResourceManager.GetString("ConfiguracoesOperacoesVeiculosNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Configurações.
        /// </summary>
        internal static string ConfiguracoesOperacoesVeiculosNomeBotao {
            get {
                return ResourceManager.GetString("ConfiguracoesOperacoesVeiculosNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Configuração.
        /// </summary>
        internal static string ConfiguracoesOperacoesVeiculosTitulo {
            get {
                return ResourceManager.GetString("ConfiguracoesOperacoesVeiculosTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Configurações.
        /// </summary>
        internal static string ConfiguracoesVeiculosNome {
            get {
                return ResourceManager.GetString("ConfiguracoesVeiculosNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Configurações.
        /// </summary>
        internal static string ConfiguracoesVeiculosNomeBotao {
            get {
                return ResourceManager.GetString("ConfiguracoesVeiculosNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Configuração.
        /// </summary>
        internal static string ConfiguracoesVeiculosTitulo {
            get {
                return ResourceManager.GetString("ConfiguracoesVeiculosTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Controle de Passagem.
        /// </summary>
        internal static string ControlePassagemNome {
            get {
                return ResourceManager.GetString("ControlePassagemNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Controle de Passagem.
        /// </summary>
        internal static string ControlePassagemNomeBotao {
            get {
                return ResourceManager.GetString("ControlePassagemNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Controle de Passagem.
        /// </summary>
        internal static string ControlePassagemTitulo {
            get {
                return ResourceManager.GetString("ControlePassagemTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Erro ao carregar veículo..
        /// </summary>
        internal static string ErroCarregarVeiculo {
            get {
                return ResourceManager.GetString("ErroCarregarVeiculo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Colunas Visíveis.
        /// </summary>
        internal static string FerramentaColunasVisiveisNome {
            get {
                return ResourceManager.GetString("FerramentaColunasVisiveisNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Colunas Visíveis.
        /// </summary>
        internal static string FerramentaColunasVisiveisNomeBotao {
            get {
                return ResourceManager.GetString("FerramentaColunasVisiveisNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Colunas.
        /// </summary>
        internal static string FerramentaColunasVisiveisTitulo {
            get {
                return ResourceManager.GetString("FerramentaColunasVisiveisTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Histórico.
        /// </summary>
        internal static string FerramentaHistoricoNome {
            get {
                return ResourceManager.GetString("FerramentaHistoricoNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Legenda.
        /// </summary>
        internal static string FerramentaLegendaNome {
            get {
                return ResourceManager.GetString("FerramentaLegendaNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Legenda.
        /// </summary>
        internal static string FerramentaLegendaNomeBotao {
            get {
                return ResourceManager.GetString("FerramentaLegendaNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Legenda.
        /// </summary>
        internal static string FerramentaLegendaTitulo {
            get {
                return ResourceManager.GetString("FerramentaLegendaTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Linhas de Veículos.
        /// </summary>
        internal static string FerramentaLinhasVeiculosNome {
            get {
                return ResourceManager.GetString("FerramentaLinhasVeiculosNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Linhas.
        /// </summary>
        internal static string FerramentaLinhasVeiculosNomeBotao {
            get {
                return ResourceManager.GetString("FerramentaLinhasVeiculosNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Linhas de Veículos.
        /// </summary>
        internal static string FerramentaLinhasVeiculosTitulo {
            get {
                return ResourceManager.GetString("FerramentaLinhasVeiculosTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Novo Filtro.
        /// </summary>
        internal static string FerramentaNovoFiltroNome {
            get {
                return ResourceManager.GetString("FerramentaNovoFiltroNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Filtrar.
        /// </summary>
        internal static string FerramentaNovoFiltroNomeBotao {
            get {
                return ResourceManager.GetString("FerramentaNovoFiltroNomeBotao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Novo Filtro.
        /// </summary>
        internal static string FerramentaNovoFiltroTitulo {
            get {
                return ResourceManager.GetString("FerramentaNovoFiltroTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Posicionamento global.
        /// </summary>
        internal static string FerramentaPosicionamentoNome {
            get {
                return ResourceManager.GetString("FerramentaPosicionamentoNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Últimas Posições.
        /// </summary>
        internal static string FerramentaUltimasPosicoesNome {
            get {
                return ResourceManager.GetString("FerramentaUltimasPosicoesNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tela Completa.
        /// </summary>
        internal static string FerramentaVisualizacaoNome {
            get {
                return ResourceManager.GetString("FerramentaVisualizacaoNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Impossivel recuperar os dados do usuário..
        /// </summary>
        internal static string Impossivel_Recuperar_Usuario {
            get {
                return ResourceManager.GetString("Impossivel_Recuperar_Usuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Impossível tratar alarme no momento..
        /// </summary>
        internal static string Impossivel_Tratar_Alarme {
            get {
                return ResourceManager.GetString("Impossivel_Tratar_Alarme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Erro em remover alarme do cache para alarmes em tratamento..
        /// </summary>
        internal static string Remover_Alarme_Cache {
            get {
                return ResourceManager.GetString("Remover_Alarme_Cache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Selecione.
        /// </summary>
        internal static string Selecione {
            get {
                return ResourceManager.GetString("Selecione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a O Total de alarmes excede o valor limite na tela..
        /// </summary>
        internal static string Total_Alarmes_Excedido {
            get {
                return ResourceManager.GetString("Total_Alarmes_Excedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Total de alarmes em tratamento no momento..
        /// </summary>
        internal static string Total_Alarmes_Qtde {
            get {
                return ResourceManager.GetString("Total_Alarmes_Qtde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Erro no tratamento do alarme..
        /// </summary>
        internal static string Tratamento_Alarme_Erro {
            get {
                return ResourceManager.GetString("Tratamento_Alarme_Erro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratamento realizado com sucesso..
        /// </summary>
        internal static string Tratamento_Alarme_Sucesso {
            get {
                return ResourceManager.GetString("Tratamento_Alarme_Sucesso", resourceCulture);
            }
        }
    }
}
