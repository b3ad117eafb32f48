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
    internal class OperacoesVeiculos {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OperacoesVeiculos() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenado em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.OperacoesVeiculos", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        ///   Procura uma cadeia de caracteres localizada semelhante a Alarmes.
        /// </summary>
        internal static string Alarmes {
            get {
                return ResourceManager.GetString("Alarmes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Pendentes.
        /// </summary>
        internal static string AlarmesPendentes {
            get {
                return ResourceManager.GetString("AlarmesPendentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratados.
        /// </summary>
        internal static string AlarmesTratados {
            get {
                return ResourceManager.GetString("AlarmesTratados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a As.
        /// </summary>
        internal static string As {
            get {
                return ResourceManager.GetString("As", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Até.
        /// </summary>
        internal static string Ate {
            get {
                return ResourceManager.GetString("Ate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Ativa sem restrição.
        /// </summary>
        internal static string AtivaSemRestricao {
            get {
                return ResourceManager.GetString("AtivaSemRestricao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Ativos.
        /// </summary>
        internal static string Ativos {
            get {
                return ResourceManager.GetString("Ativos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Atraso na Operação.
        /// </summary>
        internal static string AtrasoOperacao {
            get {
                return ResourceManager.GetString("AtrasoOperacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Chegada Adiantada.
        /// </summary>
        internal static string ChegadaAdiantada {
            get {
                return ResourceManager.GetString("ChegadaAdiantada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Chegada Atrasada.
        /// </summary>
        internal static string ChegadaAtrasada {
            get {
                return ResourceManager.GetString("ChegadaAtrasada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Com alarmes.
        /// </summary>
        internal static string ComAlarmes {
            get {
                return ResourceManager.GetString("ComAlarmes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a De.
        /// </summary>
        internal static string De {
            get {
                return ResourceManager.GetString("De", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a  Detalhes.
        /// </summary>
        internal static string Detalhes {
            get {
                return ResourceManager.GetString("Detalhes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a   Dia.
        /// </summary>
        internal static string Dia {
            get {
                return ResourceManager.GetString("Dia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a  Enlace.
        /// </summary>
        internal static string Enlace {
            get {
                return ResourceManager.GetString("Enlace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a ALARME EXCESSO DE VELOCIDADE COM PROBLEMA DE CHUVA.
        /// </summary>
        internal static string ExcessoVelocidadeComChuva {
            get {
                return ResourceManager.GetString("ExcessoVelocidadeComChuva", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a ALARME EXCESSO DE VELOCIDADE SEM PROBLEMA DE CHUVA.
        /// </summary>
        internal static string ExcesssoVelocidadeSemChuva {
            get {
                return ResourceManager.GetString("ExcesssoVelocidadeSemChuva", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Filtrar.
        /// </summary>
        internal static string Filtrar {
            get {
                return ResourceManager.GetString("Filtrar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Filtros.
        /// </summary>
        internal static string Filtros {
            get {
                return ResourceManager.GetString("Filtros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Filtros Disponíveis.
        /// </summary>
        internal static string FiltrosDisponiveis {
            get {
                return ResourceManager.GetString("FiltrosDisponiveis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Finalizados.
        /// </summary>
        internal static string Finalizados {
            get {
                return ResourceManager.GetString("Finalizados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Finalizar FCV&apos;s.
        /// </summary>
        internal static string FinalizarFCV {
            get {
                return ResourceManager.GetString("FinalizarFCV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Formação de Comboio de Ônibus.
        /// </summary>
        internal static string FormacaoComboio {
            get {
                return ResourceManager.GetString("FormacaoComboio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a (por usuário).
        /// </summary>
        internal static string HelperUsuarioData {
            get {
                return ResourceManager.GetString("HelperUsuarioData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Históricos.
        /// </summary>
        internal static string Historicos {
            get {
                return ResourceManager.GetString("Historicos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Inativos.
        /// </summary>
        internal static string Inativos {
            get {
                return ResourceManager.GetString("Inativos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Informações adicionais.
        /// </summary>
        internal static string InformacoesAdicionais {
            get {
                return ResourceManager.GetString("InformacoesAdicionais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Inválidos.
        /// </summary>
        internal static string Invalidos {
            get {
                return ResourceManager.GetString("Invalidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Permanência.
        /// </summary>
        internal static string LabelPermanencia {
            get {
                return ResourceManager.GetString("LabelPermanencia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Previsão chegada na parada.
        /// </summary>
        internal static string LabelPrevisaoChegada {
            get {
                return ResourceManager.GetString("LabelPrevisaoChegada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a P.R.
        /// </summary>
        internal static string LabelPrevistaRealizadaAbrv {
            get {
                return ResourceManager.GetString("LabelPrevistaRealizadaAbrv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Limpar.
        /// </summary>
        internal static string Limpar {
            get {
                return ResourceManager.GetString("Limpar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Linhas.
        /// </summary>
        internal static string Linhas {
            get {
                return ResourceManager.GetString("Linhas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Deseja realmente finalizar as FCVs selecionadas?.
        /// </summary>
        internal static string MensagemFinalizacaoFCV {
            get {
                return ResourceManager.GetString("MensagemFinalizacaoFCV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Ocorreram problemas ao tentar finalizar as FCVs..
        /// </summary>
        internal static string MensagemFinalizacaoFCVErro {
            get {
                return ResourceManager.GetString("MensagemFinalizacaoFCVErro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Finalização das FCVs realizada com sucesso..
        /// </summary>
        internal static string MensagemFinalizacaoFCVRealizada {
            get {
                return ResourceManager.GetString("MensagemFinalizacaoFCVRealizada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Minimizar.
        /// </summary>
        internal static string MinimizarPainelFiltros {
            get {
                return ResourceManager.GetString("MinimizarPainelFiltros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a No.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Parada Indevida.
        /// </summary>
        internal static string ParadaIndevida {
            get {
                return ResourceManager.GetString("ParadaIndevida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Pendentes.
        /// </summary>
        internal static string Pendentes {
            get {
                return ResourceManager.GetString("Pendentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Período.
        /// </summary>
        internal static string Periodo {
            get {
                return ResourceManager.GetString("Periodo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Prevista.
        /// </summary>
        internal static string Prevista {
            get {
                return ResourceManager.GetString("Prevista", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Viagens realizadas - dias anteriores.
        /// </summary>
        internal static string QuadroDiasAnteriores {
            get {
                return ResourceManager.GetString("QuadroDiasAnteriores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Quebra de Itinerário.
        /// </summary>
        internal static string QuebraItinerario {
            get {
                return ResourceManager.GetString("QuebraItinerario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Quebra de Planejamento.
        /// </summary>
        internal static string QuebraPlanejamento {
            get {
                return ResourceManager.GetString("QuebraPlanejamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Quebra de Sequência.
        /// </summary>
        internal static string QuebraSequencia {
            get {
                return ResourceManager.GetString("QuebraSequencia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Rastreamento do ônibus.
        /// </summary>
        internal static string RastreamentoBus {
            get {
                return ResourceManager.GetString("RastreamentoBus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Realizada.
        /// </summary>
        internal static string Realizada {
            get {
                return ResourceManager.GetString("Realizada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Restrição de Horário.
        /// </summary>
        internal static string RestricaoHorario {
            get {
                return ResourceManager.GetString("RestricaoHorario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Saída Adiantada.
        /// </summary>
        internal static string SaidaAdiantada {
            get {
                return ResourceManager.GetString("SaidaAdiantada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Saída Atrasada.
        /// </summary>
        internal static string SaidaAtrasada {
            get {
                return ResourceManager.GetString("SaidaAtrasada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Sem alarmes.
        /// </summary>
        internal static string SemAlarmes {
            get {
                return ResourceManager.GetString("SemAlarmes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Status.
        /// </summary>
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Status Subgrupo ativo.
        /// </summary>
        internal static string StatusSubgrupoAtivo {
            get {
                return ResourceManager.GetString("StatusSubgrupoAtivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Supressão de Viagem.
        /// </summary>
        internal static string SupressaoViagem {
            get {
                return ResourceManager.GetString("SupressaoViagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tabela.
        /// </summary>
        internal static string Tabela {
            get {
                return ResourceManager.GetString("Tabela", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tempo Real.
        /// </summary>
        internal static string TempoReal {
            get {
                return ResourceManager.GetString("TempoReal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Terminais.
        /// </summary>
        internal static string Terminais {
            get {
                return ResourceManager.GetString("Terminais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Terminal.
        /// </summary>
        internal static string Terminal {
            get {
                return ResourceManager.GetString("Terminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tipos de Alarmes.
        /// </summary>
        internal static string TiposAlarmes {
            get {
                return ResourceManager.GetString("TiposAlarmes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Total de FCV&apos;s.
        /// </summary>
        internal static string TotalFCVs {
            get {
                return ResourceManager.GetString("TotalFCVs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Tratados.
        /// </summary>
        internal static string Tratados {
            get {
                return ResourceManager.GetString("Tratados", resourceCulture);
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
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Veículos.
        /// </summary>
        internal static string Veiculos {
            get {
                return ResourceManager.GetString("Veiculos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Viagens.
        /// </summary>
        internal static string Viagens {
            get {
                return ResourceManager.GetString("Viagens", resourceCulture);
            }
        }
    }
}
