namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EditorLinhas {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditorLinhas() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditorLinhas", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Adicionar {
            get {
                return ResourceManager.GetString("Adicionar", resourceCulture);
            }
        }
        
        internal static string AlterarLinha {
            get {
                return ResourceManager.GetString("AlterarLinha", resourceCulture);
            }
        }
        
        internal static string Ativa {
            get {
                return ResourceManager.GetString("Ativa", resourceCulture);
            }
        }
        
        internal static string Ativar {
            get {
                return ResourceManager.GetString("Ativar", resourceCulture);
            }
        }
        
        internal static string Buscar {
            get {
                return ResourceManager.GetString("Buscar", resourceCulture);
            }
        }
        
        internal static string Cancelar {
            get {
                return ResourceManager.GetString("Cancelar", resourceCulture);
            }
        }
        
        internal static string CancelarAlteracoes {
            get {
                return ResourceManager.GetString("CancelarAlteracoes", resourceCulture);
            }
        }
        
        internal static string Clonar {
            get {
                return ResourceManager.GetString("Clonar", resourceCulture);
            }
        }
        
        internal static string ClonarAviso {
            get {
                return ResourceManager.GetString("ClonarAviso", resourceCulture);
            }
        }
        
        internal static string Configurar {
            get {
                return ResourceManager.GetString("Configurar", resourceCulture);
            }
        }
        
        internal static string ConfigurarRotograma {
            get {
                return ResourceManager.GetString("ConfigurarRotograma", resourceCulture);
            }
        }
        
        internal static string Criar {
            get {
                return ResourceManager.GetString("Criar", resourceCulture);
            }
        }
        
        internal static string DefinicoesEnlace {
            get {
                return ResourceManager.GetString("DefinicoesEnlace", resourceCulture);
            }
        }
        
        internal static string DescricaoLinha {
            get {
                return ResourceManager.GetString("DescricaoLinha", resourceCulture);
            }
        }
        
        internal static string DescricaoPontoOnibus {
            get {
                return ResourceManager.GetString("DescricaoPontoOnibus", resourceCulture);
            }
        }
        
        internal static string DescricaoTrechoRotograma {
            get {
                return ResourceManager.GetString("DescricaoTrechoRotograma", resourceCulture);
            }
        }
        
        internal static string DesenhandoItinerario {
            get {
                return ResourceManager.GetString("DesenhandoItinerario", resourceCulture);
            }
        }
        
        internal static string Desvio {
            get {
                return ResourceManager.GetString("Desvio", resourceCulture);
            }
        }
        
        internal static string Desvios {
            get {
                return ResourceManager.GetString("Desvios", resourceCulture);
            }
        }
        
        internal static string DistanciaAfastamento {
            get {
                return ResourceManager.GetString("DistanciaAfastamento", resourceCulture);
            }
        }
        
        internal static string Edicao {
            get {
                return ResourceManager.GetString("Edicao", resourceCulture);
            }
        }
        
        internal static string Editar {
            get {
                return ResourceManager.GetString("Editar", resourceCulture);
            }
        }
        
        internal static string EnlaceParcial {
            get {
                return ResourceManager.GetString("EnlaceParcial", resourceCulture);
            }
        }
        
        internal static string Enlaces {
            get {
                return ResourceManager.GetString("Enlaces", resourceCulture);
            }
        }
        
        internal static string Excluir {
            get {
                return ResourceManager.GetString("Excluir", resourceCulture);
            }
        }
        
        internal static string ExcluirEnlace {
            get {
                return ResourceManager.GetString("ExcluirEnlace", resourceCulture);
            }
        }
        
        internal static string Filtrar {
            get {
                return ResourceManager.GetString("Filtrar", resourceCulture);
            }
        }
        
        internal static string HistoricoVeiculosAte {
            get {
                return ResourceManager.GetString("HistoricoVeiculosAte", resourceCulture);
            }
        }
        
        internal static string HistoricoVeiculosDe {
            get {
                return ResourceManager.GetString("HistoricoVeiculosDe", resourceCulture);
            }
        }
        
        internal static string IdentificadorLinha {
            get {
                return ResourceManager.GetString("IdentificadorLinha", resourceCulture);
            }
        }
        
        internal static string Importar {
            get {
                return ResourceManager.GetString("Importar", resourceCulture);
            }
        }
        
        internal static string ImportarHistorico {
            get {
                return ResourceManager.GetString("ImportarHistorico", resourceCulture);
            }
        }
        
        internal static string Inativa {
            get {
                return ResourceManager.GetString("Inativa", resourceCulture);
            }
        }
        
        internal static string InformacoesEnlace {
            get {
                return ResourceManager.GetString("InformacoesEnlace", resourceCulture);
            }
        }
        
        internal static string InformacoesLinha {
            get {
                return ResourceManager.GetString("InformacoesLinha", resourceCulture);
            }
        }
        
        internal static string Itinerario {
            get {
                return ResourceManager.GetString("Itinerario", resourceCulture);
            }
        }
        
        internal static string LabelVeiculos {
            get {
                return ResourceManager.GetString("LabelVeiculos", resourceCulture);
            }
        }
        
        internal static string ListaExclusao {
            get {
                return ResourceManager.GetString("ListaExclusao", resourceCulture);
            }
        }
        
        internal static string Manualmente {
            get {
                return ResourceManager.GetString("Manualmente", resourceCulture);
            }
        }
        
        internal static string ManutencaoLinha {
            get {
                return ResourceManager.GetString("ManutencaoLinha", resourceCulture);
            }
        }
        
        internal static string MarcarTodos {
            get {
                return ResourceManager.GetString("MarcarTodos", resourceCulture);
            }
        }
        
        internal static string Mostrar {
            get {
                return ResourceManager.GetString("Mostrar", resourceCulture);
            }
        }
        
        internal static string NovaLinha {
            get {
                return ResourceManager.GetString("NovaLinha", resourceCulture);
            }
        }
        
        internal static string ParadaPermitida {
            get {
                return ResourceManager.GetString("ParadaPermitida", resourceCulture);
            }
        }
        
        internal static string ParametrosEmpresa {
            get {
                return ResourceManager.GetString("ParametrosEmpresa", resourceCulture);
            }
        }
        
        internal static string Plataforma {
            get {
                return ResourceManager.GetString("Plataforma", resourceCulture);
            }
        }
        
        internal static string PontoControle {
            get {
                return ResourceManager.GetString("PontoControle", resourceCulture);
            }
        }
        
        internal static string PontosEntradaAtiva {
            get {
                return ResourceManager.GetString("PontosEntradaAtiva", resourceCulture);
            }
        }
        
        internal static string PontosEntradaInativa {
            get {
                return ResourceManager.GetString("PontosEntradaInativa", resourceCulture);
            }
        }
        
        internal static string PontosOnibus {
            get {
                return ResourceManager.GetString("PontosOnibus", resourceCulture);
            }
        }
        
        internal static string PontosSaida {
            get {
                return ResourceManager.GetString("PontosSaida", resourceCulture);
            }
        }
        
        internal static string Remover {
            get {
                return ResourceManager.GetString("Remover", resourceCulture);
            }
        }
        
        internal static string RestricaoHorario {
            get {
                return ResourceManager.GetString("RestricaoHorario", resourceCulture);
            }
        }
        
        internal static string RestricaoHorarioAte {
            get {
                return ResourceManager.GetString("RestricaoHorarioAte", resourceCulture);
            }
        }
        
        internal static string RestricaoHorarioDe {
            get {
                return ResourceManager.GetString("RestricaoHorarioDe", resourceCulture);
            }
        }
        
        internal static string Rotograma {
            get {
                return ResourceManager.GetString("Rotograma", resourceCulture);
            }
        }
        
        internal static string RotogramaConfigurar {
            get {
                return ResourceManager.GetString("RotogramaConfigurar", resourceCulture);
            }
        }
        
        internal static string RotogramaDescricao {
            get {
                return ResourceManager.GetString("RotogramaDescricao", resourceCulture);
            }
        }
        
        internal static string RotogramaEditarTrecho {
            get {
                return ResourceManager.GetString("RotogramaEditarTrecho", resourceCulture);
            }
        }
        
        internal static string RotogramaExcluir {
            get {
                return ResourceManager.GetString("RotogramaExcluir", resourceCulture);
            }
        }
        
        internal static string RotogramaParadaPermitida {
            get {
                return ResourceManager.GetString("RotogramaParadaPermitida", resourceCulture);
            }
        }
        
        internal static string RotogramaRestricaoHorarioAte {
            get {
                return ResourceManager.GetString("RotogramaRestricaoHorarioAte", resourceCulture);
            }
        }
        
        internal static string RotogramaRestricaoHorarioDe {
            get {
                return ResourceManager.GetString("RotogramaRestricaoHorarioDe", resourceCulture);
            }
        }
        
        internal static string RotogramaSalvar {
            get {
                return ResourceManager.GetString("RotogramaSalvar", resourceCulture);
            }
        }
        
        internal static string RotogramaVelocidadeComChuva {
            get {
                return ResourceManager.GetString("RotogramaVelocidadeComChuva", resourceCulture);
            }
        }
        
        internal static string RotogramaVelocidadeSemChuva {
            get {
                return ResourceManager.GetString("RotogramaVelocidadeSemChuva", resourceCulture);
            }
        }
        
        internal static string RotogramaVisualizar {
            get {
                return ResourceManager.GetString("RotogramaVisualizar", resourceCulture);
            }
        }
        
        internal static string Salvar {
            get {
                return ResourceManager.GetString("Salvar", resourceCulture);
            }
        }
        
        internal static string SalvarEnlace {
            get {
                return ResourceManager.GetString("SalvarEnlace", resourceCulture);
            }
        }
        
        internal static string SalvarItinerario {
            get {
                return ResourceManager.GetString("SalvarItinerario", resourceCulture);
            }
        }
        
        internal static string SalvarLinha {
            get {
                return ResourceManager.GetString("SalvarLinha", resourceCulture);
            }
        }
        
        internal static string SalvarTolerancias {
            get {
                return ResourceManager.GetString("SalvarTolerancias", resourceCulture);
            }
        }
        
        internal static string Sentido {
            get {
                return ResourceManager.GetString("Sentido", resourceCulture);
            }
        }
        
        internal static string SentidoEnlace {
            get {
                return ResourceManager.GetString("SentidoEnlace", resourceCulture);
            }
        }
        
        internal static string Seta {
            get {
                return ResourceManager.GetString("Seta", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string TerminalFinal {
            get {
                return ResourceManager.GetString("TerminalFinal", resourceCulture);
            }
        }
        
        internal static string TerminalInicial {
            get {
                return ResourceManager.GetString("TerminalInicial", resourceCulture);
            }
        }
        
        internal static string TerminalSaida {
            get {
                return ResourceManager.GetString("TerminalSaida", resourceCulture);
            }
        }
        
        internal static string TipoComboio {
            get {
                return ResourceManager.GetString("TipoComboio", resourceCulture);
            }
        }
        
        internal static string ToleranciaChegadaAdiantada {
            get {
                return ResourceManager.GetString("ToleranciaChegadaAdiantada", resourceCulture);
            }
        }
        
        internal static string ToleranciaChegadaAtrasada {
            get {
                return ResourceManager.GetString("ToleranciaChegadaAtrasada", resourceCulture);
            }
        }
        
        internal static string Tolerancias {
            get {
                return ResourceManager.GetString("Tolerancias", resourceCulture);
            }
        }
        
        internal static string ToleranciaSaidaAdiantada {
            get {
                return ResourceManager.GetString("ToleranciaSaidaAdiantada", resourceCulture);
            }
        }
        
        internal static string ToleranciaSaidaAtrasada {
            get {
                return ResourceManager.GetString("ToleranciaSaidaAtrasada", resourceCulture);
            }
        }
        
        internal static string VelocidadeMaximaComChuva {
            get {
                return ResourceManager.GetString("VelocidadeMaximaComChuva", resourceCulture);
            }
        }
        
        internal static string VelocidadeMaximaSemChuva {
            get {
                return ResourceManager.GetString("VelocidadeMaximaSemChuva", resourceCulture);
            }
        }
        
        internal static string VigenciaAte {
            get {
                return ResourceManager.GetString("VigenciaAte", resourceCulture);
            }
        }
        
        internal static string VigenciaDe {
            get {
                return ResourceManager.GetString("VigenciaDe", resourceCulture);
            }
        }
    }
}
