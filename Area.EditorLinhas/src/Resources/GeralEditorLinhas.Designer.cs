namespace Resources {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um membro, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "12.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GeralEditorLinhas {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeralEditorLinhas() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.GeralEditorLinhas", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipado.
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
        
        internal static string Acoes {
            get {
                return ResourceManager.GetString("Acoes", resourceCulture);
            }
        }
        
        internal static string AguardandoHistorico {
            get {
                return ResourceManager.GetString("AguardandoHistorico", resourceCulture);
            }
        }
        
        internal static string Alarme {
            get {
                return ResourceManager.GetString("Alarme", resourceCulture);
            }
        }
        
        internal static string AlertaPadraoAviso {
            get {
                return ResourceManager.GetString("AlertaPadraoAviso", resourceCulture);
            }
        }
        
        internal static string AlertaPadraoErro {
            get {
                return ResourceManager.GetString("AlertaPadraoErro", resourceCulture);
            }
        }
        
        internal static string AlertaPadraoInformacao {
            get {
                return ResourceManager.GetString("AlertaPadraoInformacao", resourceCulture);
            }
        }
        
        internal static string AlertaPadraoSucesso {
            get {
                return ResourceManager.GetString("AlertaPadraoSucesso", resourceCulture);
            }
        }
        
        internal static string Anterior {
            get {
                return ResourceManager.GetString("Anterior", resourceCulture);
            }
        }
        
        internal static string Anulada {
            get {
                return ResourceManager.GetString("Anulada", resourceCulture);
            }
        }
        
        internal static string Anulado {
            get {
                return ResourceManager.GetString("Anulado", resourceCulture);
            }
        }
        
        internal static string Ate {
            get {
                return ResourceManager.GetString("Ate", resourceCulture);
            }
        }
        
        internal static string Buscar {
            get {
                return ResourceManager.GetString("Buscar", resourceCulture);
            }
        }
        
        internal static string BuscaSemRegistroEncontrado {
            get {
                return ResourceManager.GetString("BuscaSemRegistroEncontrado", resourceCulture);
            }
        }
        
        internal static string CadastroEntidades {
            get {
                return ResourceManager.GetString("CadastroEntidades", resourceCulture);
            }
        }
        
        internal static string CadastroFormas {
            get {
                return ResourceManager.GetString("CadastroFormas", resourceCulture);
            }
        }
        
        internal static string CadastroLinha {
            get {
                return ResourceManager.GetString("CadastroLinha", resourceCulture);
            }
        }
        
        internal static string CadastroLinhas {
            get {
                return ResourceManager.GetString("CadastroLinhas", resourceCulture);
            }
        }
        
        internal static string Cadastros {
            get {
                return ResourceManager.GetString("Cadastros", resourceCulture);
            }
        }
        
        internal static string Calculada {
            get {
                return ResourceManager.GetString("Calculada", resourceCulture);
            }
        }
        
        internal static string Cancelar {
            get {
                return ResourceManager.GetString("Cancelar", resourceCulture);
            }
        }
        
        internal static string Carregando {
            get {
                return ResourceManager.GetString("Carregando", resourceCulture);
            }
        }
        
        internal static string Chegada {
            get {
                return ResourceManager.GetString("Chegada", resourceCulture);
            }
        }
        
        internal static string ChegadaAbr {
            get {
                return ResourceManager.GetString("ChegadaAbr", resourceCulture);
            }
        }
        
        internal static string Cobrador {
            get {
                return ResourceManager.GetString("Cobrador", resourceCulture);
            }
        }
        
        internal static string CobradorAbreviado {
            get {
                return ResourceManager.GetString("CobradorAbreviado", resourceCulture);
            }
        }
        
        internal static string Com {
            get {
                return ResourceManager.GetString("Com", resourceCulture);
            }
        }
        
        internal static string ComErros {
            get {
                return ResourceManager.GetString("ComErros", resourceCulture);
            }
        }
        
        internal static string Confirmar {
            get {
                return ResourceManager.GetString("Confirmar", resourceCulture);
            }
        }
        
        internal static string Continua {
            get {
                return ResourceManager.GetString("Continua", resourceCulture);
            }
        }
        
        internal static string DashBoard {
            get {
                return ResourceManager.GetString("DashBoard", resourceCulture);
            }
        }
        
        internal static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        internal static string DataUltimaVersao {
            get {
                return ResourceManager.GetString("DataUltimaVersao", resourceCulture);
            }
        }
        
        internal static string De {
            get {
                return ResourceManager.GetString("De", resourceCulture);
            }
        }
        
        internal static string Descrição {
            get {
                return ResourceManager.GetString("Descrição", resourceCulture);
            }
        }
        
        internal static string Desligada {
            get {
                return ResourceManager.GetString("Desligada", resourceCulture);
            }
        }
        
        internal static string Destino {
            get {
                return ResourceManager.GetString("Destino", resourceCulture);
            }
        }
        
        internal static string DiasAnteriores {
            get {
                return ResourceManager.GetString("DiasAnteriores", resourceCulture);
            }
        }
        
        internal static string Dispositivo {
            get {
                return ResourceManager.GetString("Dispositivo", resourceCulture);
            }
        }
        
        internal static string Do {
            get {
                return ResourceManager.GetString("Do", resourceCulture);
            }
        }
        
        internal static string Efetue {
            get {
                return ResourceManager.GetString("Efetue", resourceCulture);
            }
        }
        
        internal static string Empresa {
            get {
                return ResourceManager.GetString("Empresa", resourceCulture);
            }
        }
        
        internal static string EnlacePlanejado {
            get {
                return ResourceManager.GetString("EnlacePlanejado", resourceCulture);
            }
        }
        
        internal static string EnlaceVigente {
            get {
                return ResourceManager.GetString("EnlaceVigente", resourceCulture);
            }
        }
        
        internal static string Erro_Conteudo_Restrito {
            get {
                return ResourceManager.GetString("Erro_Conteudo_Restrito", resourceCulture);
            }
        }
        
        internal static string Fcv {
            get {
                return ResourceManager.GetString("Fcv", resourceCulture);
            }
        }
        
        internal static string Fechar {
            get {
                return ResourceManager.GetString("Fechar", resourceCulture);
            }
        }
        
        internal static string Filtrar {
            get {
                return ResourceManager.GetString("Filtrar", resourceCulture);
            }
        }
        
        internal static string FiltrarPorData {
            get {
                return ResourceManager.GetString("FiltrarPorData", resourceCulture);
            }
        }
        
        internal static string Filtros {
            get {
                return ResourceManager.GetString("Filtros", resourceCulture);
            }
        }
        
        internal static string Finalizada {
            get {
                return ResourceManager.GetString("Finalizada", resourceCulture);
            }
        }
        
        internal static string Finalizados {
            get {
                return ResourceManager.GetString("Finalizados", resourceCulture);
            }
        }
        
        internal static string Finalizar {
            get {
                return ResourceManager.GetString("Finalizar", resourceCulture);
            }
        }
        
        internal static string Hora {
            get {
                return ResourceManager.GetString("Hora", resourceCulture);
            }
        }
        
        internal static string ImgPlanejado {
            get {
                return ResourceManager.GetString("ImgPlanejado", resourceCulture);
            }
        }
        
        internal static string Inativa {
            get {
                return ResourceManager.GetString("Inativa", resourceCulture);
            }
        }
        
        internal static string Inativos {
            get {
                return ResourceManager.GetString("Inativos", resourceCulture);
            }
        }
        
        internal static string Inconformidade {
            get {
                return ResourceManager.GetString("Inconformidade", resourceCulture);
            }
        }
        
        internal static string InconformidadePrevisaoChegadaAdiantada {
            get {
                return ResourceManager.GetString("InconformidadePrevisaoChegadaAdiantada", resourceCulture);
            }
        }
        
        internal static string InconformidadePrevisaoChegadaAtrasada {
            get {
                return ResourceManager.GetString("InconformidadePrevisaoChegadaAtrasada", resourceCulture);
            }
        }
        
        internal static string Invalidar {
            get {
                return ResourceManager.GetString("Invalidar", resourceCulture);
            }
        }
        
        internal static string Invalidos {
            get {
                return ResourceManager.GetString("Invalidos", resourceCulture);
            }
        }
        
        internal static string LabelAtualizado {
            get {
                return ResourceManager.GetString("LabelAtualizado", resourceCulture);
            }
        }
        
        internal static string LabelAtualizar {
            get {
                return ResourceManager.GetString("LabelAtualizar", resourceCulture);
            }
        }
        
        internal static string LabelChegaEm {
            get {
                return ResourceManager.GetString("LabelChegaEm", resourceCulture);
            }
        }
        
        internal static string LabelCumprido {
            get {
                return ResourceManager.GetString("LabelCumprido", resourceCulture);
            }
        }
        
        internal static string LabelDuracao {
            get {
                return ResourceManager.GetString("LabelDuracao", resourceCulture);
            }
        }
        
        internal static string LabelTempoDecorrido {
            get {
                return ResourceManager.GetString("LabelTempoDecorrido", resourceCulture);
            }
        }
        
        internal static string LabelVelocidade {
            get {
                return ResourceManager.GetString("LabelVelocidade", resourceCulture);
            }
        }
        
        internal static string LabelVelocidadeMedia {
            get {
                return ResourceManager.GetString("LabelVelocidadeMedia", resourceCulture);
            }
        }
        
        internal static string LabelVelocidadeTrecho {
            get {
                return ResourceManager.GetString("LabelVelocidadeTrecho", resourceCulture);
            }
        }
        
        internal static string Ligada {
            get {
                return ResourceManager.GetString("Ligada", resourceCulture);
            }
        }
        
        internal static string Limpar {
            get {
                return ResourceManager.GetString("Limpar", resourceCulture);
            }
        }
        
        internal static string Linha {
            get {
                return ResourceManager.GetString("Linha", resourceCulture);
            }
        }
        
        internal static string LinhaOrigem {
            get {
                return ResourceManager.GetString("LinhaOrigem", resourceCulture);
            }
        }
        
        internal static string Manualmente {
            get {
                return ResourceManager.GetString("Manualmente", resourceCulture);
            }
        }
        
        internal static string MensagemResizeMobile {
            get {
                return ResourceManager.GetString("MensagemResizeMobile", resourceCulture);
            }
        }
        
        internal static string MensagemSenhaInvalida {
            get {
                return ResourceManager.GetString("MensagemSenhaInvalida", resourceCulture);
            }
        }
        
        internal static string MensagemUsuarioBloqueado {
            get {
                return ResourceManager.GetString("MensagemUsuarioBloqueado", resourceCulture);
            }
        }
        
        internal static string MensagemUsuarioInvalido {
            get {
                return ResourceManager.GetString("MensagemUsuarioInvalido", resourceCulture);
            }
        }
        
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        internal static string Motorista {
            get {
                return ResourceManager.GetString("Motorista", resourceCulture);
            }
        }
        
        internal static string MotoristaAbreviado {
            get {
                return ResourceManager.GetString("MotoristaAbreviado", resourceCulture);
            }
        }
        
        internal static string Na {
            get {
                return ResourceManager.GetString("Na", resourceCulture);
            }
        }
        
        internal static string Nao {
            get {
                return ResourceManager.GetString("Nao", resourceCulture);
            }
        }
        
        internal static string NenhumRegistro {
            get {
                return ResourceManager.GetString("NenhumRegistro", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string Nova {
            get {
                return ResourceManager.GetString("Nova", resourceCulture);
            }
        }
        
        internal static string Observacao {
            get {
                return ResourceManager.GetString("Observacao", resourceCulture);
            }
        }
        
        internal static string Opcoes {
            get {
                return ResourceManager.GetString("Opcoes", resourceCulture);
            }
        }
        
        internal static string Operacao {
            get {
                return ResourceManager.GetString("Operacao", resourceCulture);
            }
        }
        
        internal static string Origem {
            get {
                return ResourceManager.GetString("Origem", resourceCulture);
            }
        }
        
        internal static string ParametrosFiltroInvalido {
            get {
                return ResourceManager.GetString("ParametrosFiltroInvalido", resourceCulture);
            }
        }
        
        internal static string Pendentes {
            get {
                return ResourceManager.GetString("Pendentes", resourceCulture);
            }
        }
        
        internal static string Periodo {
            get {
                return ResourceManager.GetString("Periodo", resourceCulture);
            }
        }
        
        internal static string Pesquisa {
            get {
                return ResourceManager.GetString("Pesquisa", resourceCulture);
            }
        }
        
        internal static string Planejada {
            get {
                return ResourceManager.GetString("Planejada", resourceCulture);
            }
        }
        
        internal static string Previsao {
            get {
                return ResourceManager.GetString("Previsao", resourceCulture);
            }
        }
        
        internal static string Prevista {
            get {
                return ResourceManager.GetString("Prevista", resourceCulture);
            }
        }
        
        internal static string Projeto {
            get {
                return ResourceManager.GetString("Projeto", resourceCulture);
            }
        }
        
        internal static string Proximo {
            get {
                return ResourceManager.GetString("Proximo", resourceCulture);
            }
        }
        
        internal static string Realizada {
            get {
                return ResourceManager.GetString("Realizada", resourceCulture);
            }
        }
        
        internal static string RememberMe {
            get {
                return ResourceManager.GetString("RememberMe", resourceCulture);
            }
        }
        
        internal static string RetornarMenuPrincipal {
            get {
                return ResourceManager.GetString("RetornarMenuPrincipal", resourceCulture);
            }
        }
        
        internal static string Saida {
            get {
                return ResourceManager.GetString("Saida", resourceCulture);
            }
        }
        
        internal static string Salvar {
            get {
                return ResourceManager.GetString("Salvar", resourceCulture);
            }
        }
        
        internal static string Selecione {
            get {
                return ResourceManager.GetString("Selecione", resourceCulture);
            }
        }
        
        internal static string SemInformacoes {
            get {
                return ResourceManager.GetString("SemInformacoes", resourceCulture);
            }
        }
        
        internal static string Senha {
            get {
                return ResourceManager.GetString("Senha", resourceCulture);
            }
        }
        
        internal static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        internal static string Sim {
            get {
                return ResourceManager.GetString("Sim", resourceCulture);
            }
        }
        
        internal static string SinoticoOperacao {
            get {
                return ResourceManager.GetString("SinoticoOperacao", resourceCulture);
            }
        }
        
        internal static string Sinoticos {
            get {
                return ResourceManager.GetString("Sinoticos", resourceCulture);
            }
        }
        
        internal static string SinoticoVeiculos {
            get {
                return ResourceManager.GetString("SinoticoVeiculos", resourceCulture);
            }
        }
        
        internal static string Situacao {
            get {
                return ResourceManager.GetString("Situacao", resourceCulture);
            }
        }
        
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        internal static string Tabela {
            get {
                return ResourceManager.GetString("Tabela", resourceCulture);
            }
        }
        
        internal static string TempoReal {
            get {
                return ResourceManager.GetString("TempoReal", resourceCulture);
            }
        }
        
        internal static string Terminal {
            get {
                return ResourceManager.GetString("Terminal", resourceCulture);
            }
        }
        
        internal static string titleDetalhes {
            get {
                return ResourceManager.GetString("titleDetalhes", resourceCulture);
            }
        }
        
        internal static string Todos {
            get {
                return ResourceManager.GetString("Todos", resourceCulture);
            }
        }
        
        internal static string Tratados {
            get {
                return ResourceManager.GetString("Tratados", resourceCulture);
            }
        }
        
        internal static string Trocar {
            get {
                return ResourceManager.GetString("Trocar", resourceCulture);
            }
        }
        
        internal static string Usuario {
            get {
                return ResourceManager.GetString("Usuario", resourceCulture);
            }
        }
        
        internal static string Validar {
            get {
                return ResourceManager.GetString("Validar", resourceCulture);
            }
        }
        
        internal static string Valido {
            get {
                return ResourceManager.GetString("Valido", resourceCulture);
            }
        }
        
        internal static string Validos {
            get {
                return ResourceManager.GetString("Validos", resourceCulture);
            }
        }
        
        internal static string Veiculo {
            get {
                return ResourceManager.GetString("Veiculo", resourceCulture);
            }
        }
        
        internal static string VeiculoNoTerminal {
            get {
                return ResourceManager.GetString("VeiculoNoTerminal", resourceCulture);
            }
        }
        
        internal static string VeiculoProxTerminal {
            get {
                return ResourceManager.GetString("VeiculoProxTerminal", resourceCulture);
            }
        }
        
        internal static string VelocidadeMediaAbr {
            get {
                return ResourceManager.GetString("VelocidadeMediaAbr", resourceCulture);
            }
        }
        
        internal static string VersaoAtual {
            get {
                return ResourceManager.GetString("VersaoAtual", resourceCulture);
            }
        }
        
        internal static string VersaoBeta {
            get {
                return ResourceManager.GetString("VersaoBeta", resourceCulture);
            }
        }
        
        internal static string VersaoDesktop {
            get {
                return ResourceManager.GetString("VersaoDesktop", resourceCulture);
            }
        }
        
        internal static string VersaoMobile {
            get {
                return ResourceManager.GetString("VersaoMobile", resourceCulture);
            }
        }
    }
}
