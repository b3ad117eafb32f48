using System;
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Forma = Contexto.Operacao.Entidades.Forma;
using Veiculo = Contexto.Operacao.Entidades.Veiculo;
using FiltroUsuario = Contexto.Comum.Entidades.FiltroUsuario;

namespace Dominio.Operacao.Contratos.Aplicacao
{
    public interface IOperacaoConsultaServico : IDisposable
    {

        /// <summary>
        /// OPERACAO - Carrega veiculo ultima posições
        /// </summary>
        /// <param name="codigoVeiculo">Codigo do veiculo</param>
        IEnumerable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(int codigoVeiculo);

        /// <summary>
        /// OPERACAO - Carrega FormasPorFcv
        /// </summary>
        /// <param name="codigoLinhaTabela">Codigo Linha Tabela - FCV</param>
        List<LinhaTerminal> CarregarFormasPorFcv(int codigoLinhaTabela);

        ///<summary>
        /// OPERACAO - Carrega os enlaces por fcv
        /// </summary>
        /// <param name="codigoLinhaTabela">Código da FCV (Código da tabela Linha_tabela)</param>
        /// <returns>Lista da entidade de LinhaEnlace</returns>
        List<LinhaEnlace> CarregarEnlacesPorCodigoLinhaFcv(int codigoLinhaTabela);

        /// <summary>
        /// OPERACAO - Carregar enlaces por linhas da FCV
        /// </summary>
        /// <param name="codigosLinhas">Lista com códigos da linha da FCV que estão na ordem de viagem</param>
        /// <returns>Lista de enlaces por linhas da FCV</returns>
        List<LinhaEnlace> CarregarEnlacesPorCodigoLinhasFcv(List<int> codigosLinhas);

        /// <summary>
        /// OPERACAO - Carregar enlaces por linhas da FCV
        /// </summary>
        /// <param name="codigosLinhas">Lista com códigos da linha da FCV na ordem que são passadas</param>
        /// <returns>Lista de enlaces por linhas da FCV</returns>

        List<LinhaEnlace> CarregarEnlacesPorListaCodigoLinhasFcv(List<int> codigosLinhas);



        /// <summary>
        /// OPERACAO - Carregar FCV
        /// </summary>
        /// <param name="codigo">Código do FCV</param>
        /// <returns>Objeto de domínio Fcv</returns>
        FcvDE CarregarFcv(int codigo, bool forceDb = false);

        /// <summary>
        /// OPERACAO - Consultar histórico do veículo para adiamento por hora.
        /// </summary>
        /// <param name="codigoVeiculo">Número do veículo</param>
        /// <param name="dataHoraInicio">Data e hora inicial</param>
        /// <param name="dataHoraFim">Data e hora final</param>
        /// <param name="extraTempo">Tempo extra para processamento posterior</param>
        /// <param name="referencia">Data e hora de referência</param>
        /// <returns>Lista de históricos</returns>
        List<HistoricoDE> CarregarHistoricoPorDataEReferencia(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim, TimeSpan extraTempo, DateTime referencia);

        /// <summary>
        /// OPERAÇÃO - Carregar histórico do veículo por período
        /// </summary>
        /// <param name="codigoVeiculo">Código do veículo</param>
        /// <param name="dataHoraInicio">Data e hora de inicial</param>
        /// <param name="dataHoraFim">Data e hora de fim</param>
        /// <returns>Lista de históricos da consulta</returns>
        List<HistoricoDE> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim);

        /// <summary>
        /// Alarm-anchored history lookup bounded two ways, by a number of days around the alarm
        /// time and by a maximum record count. Both limits are ints whose behaviour at zero or
        /// negative values is not defined by this contract, so callers should pass positive values.
        /// The other history methods in this interface take explicit start and end times instead;
        /// this one derives its window from dataHoraAlarme, so do not swap it for
        /// CarregarHistoricoPorData without computing the range yourself.
        /// </summary>
        IEnumerable<HistoricoDE> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros);

        /// <summary>
        /// OPERACAO - Carrega alarme por código
        /// </summary>
        /// <param name="codigoAlarme">Código do Alarme</param>
        /// <returns>Entidade de Alarme</returns>
        VeiculoAlarme CarregarAlarmePorCodigo(int codigoAlarme);

        /// <summary>
        /// OPERACAO - Carrega linhaterminal por codigo
        /// </summary>
        /// <param name="codigoLinhaTerminal">codigo linha terminal</param>
        /// <returns></returns>
        LinhaTerminal CarregarLinhaTerminalPorCodigo(int codigoLinhaTerminal);

        /// <summary>
        /// OPERACAO - Carrega os terminais do Alarme Encontrados na Tabela FCV pela data, veiculo, enlace e forma
        /// </summary>
        /// <param name="codigoLinhaTabela">Código da FCV (Código da tabela Linha_tabela)</param>
        /// <param name="veiculoAlarme">Entidade do Alarme</param>
        /// <returns>Lista da entidade de LinhaTerminal</returns>
        List<LinhaTerminal> CarregarTerminaisDoAlarmeEFcv(int codigoLinhaTabela, VeiculoAlarme veiculoAlarme);

        /// <summary>
        /// OPERACAO - Carregar motoristas por FCV
        /// </summary>
        /// <param name="codigoLinhaTabela">Código da FCV</param>
        /// <returns>Lista com entidades de LinhaMotorista</returns>
        List<LinhaMotorista> CarregarMotoristas(int codigoLinhaTabela);

        /// <summary>
        /// OPERACAO - Carregar cobradores por FCV
        /// </summary>
        List<LinhaCobrador> CarregarCobradores(int codigoLinhaTabela);

        /// <summary>
        /// OPERACAO - Carregar Motorista por FCV e entrada e saída do trajeto
        /// </summary>
        /// <param name="codigoLinhaTabela">Código da FCV</param>
        /// <param name="horaEntrada">Hora de entrada no trajeto</param>
        /// <param name="horaSaida">Hora de saída do trajeto</param>
        /// <returns>Entidade motorista</returns>
        LinhaMotorista CarregarMotorista(int codigoLinhaTabela, DateTime horaEntrada, DateTime horaSaida);

        /// <summary>
        /// OPERACAO - Carregar Cobrador por FCV e Entrada/Saída
        /// </summary>
        /// <param name="codigoLinhaTabela">Código da FCV</param>
        /// <param name="horaEntrada">Hora de Entrada</param>
        /// <param name="horaSaida">Hora de Saída</param>
        LinhaCobrador CarregarCobrador(int codigoLinhaTabela, DateTime horaEntrada, DateTime horaSaida);


        /// <summary>
        /// OPERACAO - Carrega FormasPorFcv
        /// </summary>
        /// <param name="fcv">Codigo FCV</param>
        /// /// <param name="codGE">Grupo de Entidades</param>
        List<LinhaTerminal> CarregarFormasPorFcvEGrupoEntidade(int fcv, int codGE);

        /// <summary>
        /// OPERACAO - Carregar veículo com empresa
        /// </summary>
        /// <param name="codigoVeiculo">Código do veículo</param>
        /// <returns>Entidade de Veículo</returns>
        Veiculo CarregarVeiculoPorCodigoComEmpresa(int codigoVeiculo);

        /// <summary>
        /// OPERACAO - Carregar Justifica como Foi Carregar Justitificativa por Vinculaçao feita
        /// </summary>
        /// <param name="codigoVinculacao">Validador de justificativas com filtro de "Divergência do Alarme" </param>
        IEnumerable<Justificativas> CarregarPorVinculacao(int codigoVinculacao);

        /// <summary>
        /// OPERACAO - Carrega as Justificativas pela Regra Origem.
        /// </summary>
        /// <param name="regraOrigem">RegraOrigem, por exemplo: Cobertura</param>
        /// <returns>Coleção de Justificativas</returns>
        IEnumerable<Justificativas> CarregarJustificativaPorRegraOrigem(string regraOrigem);

        /// <summary>
        /// OPERACAO - Carregar períodos por veículo
        /// </summary>
        /// <param name="codigoVeiculo">Código do veículo</param>
        /// <param name="codigoOperacao">Código da operação</param>
        /// <returns>Lista de Períodos</returns>
        IEnumerable<Periodo> CarregarPeriodosPorVeiculo(int codigoVeiculo, int codigoOperacao);

        /// <summary>
        /// OPERACAO - Carregar os alarmes filhos do alarme pai.
        /// </summary>
        /// <param name="codigoAlarmePai">Código do alarme pai</param>
        /// <returns>Lista de alarmes filhos. Caso não tenha alarmes filho será retornado uma lista vazia</returns>
        IEnumerable<VeiculoAlarme> CarregarAlarmesFilhos(int codigoAlarmePai);

        ///<summary>
        /// OPERACAO - Carregar longitude, latitude de terminal de troca entre linha; Carregar motorista, cobrador de adiamento por hora; Carregar linhaOpid de saida de serviço.
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Lista com entidades de AlarmesMotorista</returns>
        List<AlarmesMotorista> CarregarAlarmesMotoristaPorFCV(int codigoFCV);

        /// <summary>
        /// OPERACAO - Carrega todos os terminais corrigidos da FCV
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Lista com entidades de CorrecaoLinhaTerminal (Terminais corrigidos)</returns>
        List<CorrecaoLinhaTerminal> CarregarCorrecoesTerminaisPorFCV(int codigoFCV);

        /// <summary>
        /// OPERACAO - Carregar Justitificativa por Lista de Vinculacao
        /// </summary>
        /// <param name="regraOrigem">Validador de justificativas com filtro de "Cobertura"</param>
        /// <param name="listaVinculacaoJustificativa"> As listas contendo 12, 13, 14, 15, 16, 17, 18, 19</param>
        IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa);

        /// <summary>
        /// Carregar Todas FCVs
        /// </summary>
        IEnumerable<FcvOP> CarregarTodasFCVs();

        /// <summary>
        /// Carregar FCV em tempo real
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Entidade FcvOP</returns>
        FcvOP CarregarFCVTempoReal(int codigoFCV);

        /// <summary>
        /// OPERACAO - Carregar Conjunto de FCVs
        /// </summary>
        /// <param name="codigosFCVs">Códigos das FCVs</param>
        /// <returns>Entidade FcvOP</returns>
        IEnumerable<FcvOP> CarregarConjuntoFCVs(string codigosFCVs);

        /// <summary>
        /// OPERACAO - Carregar lista de alarmes por FCV
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Lista com entidades de alarmes</returns>
        IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV);

        /// <summary>
        /// OPERACAO - Carrega Filtros disponiveis
        /// </summary>
        /// <param name="operacoesUsuario">Lista de operações do usuário</param>
        /// <param name="linhasUsuario">Lista de linhas do usuário</param>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Lista de data</returns>
        FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<Contexto.Comum.Entidades.UsuarioLinhas> linhasUsuario, int codigoEmpresa);

        /// <summary>
        /// OPERACAO - Carrega lista de finalizadas disponíveis
        /// </summary>
        /// <param name="dataReferencia">Data de Referência</param>
        /// <param name="codigoUsuario">Código do usuário</param>
        /// <param name="codigoVinculacao">Código da Vinculação</param>
        /// <param name="codigoEmpresa">Código da Empresa</param>
        /// <returns>Lista de Operações da empresa</returns>
        FiltrosDisponiveisFI CarregarFiltroFinalizadoDisponivel(DateTime dataReferencia, int codigoUsuario, int codigoVinculacao, int codigoEmpresa);

        /// <summary>
        /// OPERACAO - Carrega lista de FCV's Finalizadas 
        /// </summary>
        /// <param name="filtro">filtro de usuario</param>
        /// <param name="indice">Indice searchListPosition</param>
        /// <param name="quantidade">Indice searchLimit</param>
        /// <returns>Lista das FCVs Finalizadas</returns>
        ListaPaginada<Fcv> CarregarFcvsFinalizadasPorFiltro(FiltroUsuario filtro, int indice, int quantidade,int codigoEmpresa);

        /// <summary>
        /// OPERACAO - Quantidade total de linhasFinalizadas pelo filtro
        /// </summary>
        /// <param name="codigoUsuario">Usuario</param>
        /// <param name="codigoEmpresa">Empresa</param>
        /// <param name="dataExecucao">DataExecução</param>
        /// <returns>Quantidade total </returns>
        int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa,DateTime? dataExecucao);

        /// <summary>
        /// OPERACAO - Quantidade total de linhasPlanejadas pelo filtro
        /// </summary>
        /// <param name="codigoUsuario">Usuario</param>
        /// <param name="codigoEmpresa">Empresa</param>
        /// <param name="dataExecucao">DataExecução</param>
        /// <returns>Quantidade total </returns>
        int QuantidadePlanejadaPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao);

        /// <summary>
        /// OPERACAO - Quantidade total de trocas pelo filtro
        /// </summary>
        /// <param name="codigoUsuario">Usuario</param>
        /// <param name="codigoEmpresa">Empresa</param>
        /// <param name="dataExecucao">DataExecução</param>
        /// <returns>Quantidade total </returns>
        int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao);

        /// <summary>
        /// OPERACAO - Carregar as coordenadas dos pontos do ônibus por códigos dos enlaces das FCVs
        /// </summary>
        /// <param name="codigosEnlaces">Códigos dos enlaces</param>
        /// <returns>FCV</returns>
        IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces);

        /// <summary>
        /// OPERACAO - Carregar tipos de veículos
        /// </summary>
        /// <param name="codigoTipoVeiculo">Código do tipo da FCV</param>
        /// <returns>Entidade de Tipo Veículo</returns>
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo);

        ///<summary>
        /// OPERACAO - Carrega batidas RFID 
        /// </summary>
        /// <param name="codigoTerminal">Código do Terminal da FCV</param>
        /// <param name="codigoPontoOnibus">Código do Ponto de Ônibus da Lista do Detalhe da FCV</param>
        /// <returns>Lista</returns>
        List<BatidaRFID> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus);

        /// <summary>
        /// OPERACAO - Caarega os registros RFID por FCV
        /// </summary>
        /// <param name="codigoPontoOnibus">Código do Ponto de Ônibus</param>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Entidade de RegistroRFID</returns>
        List<RegistroRFID> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV);

        /// <summary>
        /// OPERACAO - Carregar batidas RFID por terminal
        /// </summary>
        /// <param name="codigoTerminal">Código do terminal</param>
        /// <returns>Lista de LinhaTerminalPontoOnibusRFID</returns>
        IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal);

        /// <summary>
        /// OPERACAO - Carregar Linhas por Operacao
        /// </summary>
        /// <param name="codigoUsuario">Código do Usuário</param>
        /// <param name="codigoVinculacao">Código da Vinculação</param>
        /// <returns>Lista de Linhas por Operação</returns>
        IEnumerable<Contexto.Operacao.Entidades.UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario,int codigoVinculacao);

        /// <summary>
        /// OPERACAO - Carregar histórico dos ultimos X pontos do veículo
        /// </summary>
        /// <param name="codigoVeiculo">Código do veículo</param>
        /// <param name="quantidade">N pontos anteriores</param>
        /// <returns>5 pontos anteriores</returns>
        IEnumerable<HistoricoDE> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade);

        /// <summary>
        /// OPERACAO - Consultar histórico do veículo para o Painel de consultas.
        /// </summary>
        /// <param name="codigoVeiculo">Número do veículo</param>
        /// <param name="dataIni">Data e hora de inicio</param>
        /// <param name="dataFim">Data e hora de fim</param>
        /// <returns>Lista do Historico</returns>
        IEnumerable<HistoricoDE> CarregarHistoricoPorPeriodo(int codigoVeiculo, DateTime dataIni, DateTime dataFim);

        /// <summary>
        /// OPERACAO - Consultar histórico para o Detalhe do FCV.
        /// </summary>
        /// <param name="codigoVeiculo">Número do veículo</param>
        /// <param name="dataBusca">Data de busca</param>
        /// <param name="condicaoBuscaHistorico">Condição da busca(ou maior, ou menor, ou igual)</param>
        /// <param name="quantidade">Quantidade relativa a condição</param>
        /// <returns>Lista do Historico</returns>
        IEnumerable<HistoricoDE> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras);

        /// <summary>
        /// OPERACAO - Consultar histórico do contexto do FCV.
        /// </summary>
        /// <param name="codigoVeiculo">Número do veículo</param>
        /// <param name="dataInicio">Data de Início</param>
        /// <param name="dataFim">Data do Fim</param>
        /// <returns>Lista do Historico</returns>
        IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);

        /// <summary>
        /// OPERACAO - Carrega alarme por código Detalhes do FCV
        /// </summary>
        /// <param name="codigoAlarme">Código do Alarme</param>
        /// <returns>Alarme com detalhes</returns>
        VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme);

        /// <summary>
        /// OPERACAO - Carrega alarme por código
        /// </summary>
        /// <param name="codigoAlarme">Código do Alarme</param>
        /// <returns>Entidade de Alarme</returns>
        VeiculoAlarme CarregarAlarmePorCodigoSemTerminal(int codigoAlarme);

        ///<summary>
        /// OPERACAO - Carrega operações 
        /// </summary>
        /// <returns>Lista de Operações</returns>
        List<Contexto.Comum.Entidades.Operacoes> CarregarOperacoes();

        /// <summary>
        /// OPERACAO - Adicionar operações no cache
        /// </summary>
        /// <param name="lista">as operações para adicionar</param>
        void AdicionarOperacoes(List<Contexto.Comum.Entidades.Operacoes> lista);

        /// <summary>
        /// OPERACAO - Carrega fcv com alarmes
        /// </summary>
        /// <param name="codigoFcv">Código da FCV</param>
        /// <returns>FCV</returns>
        LinhaTabela CarregarFcvComAlarmes(int codigoFcv);

        /// <summary>
        /// OPERACAO - Carregar contador de alarmes por FCV
        /// </summary>
        /// <param name="codigo">Código da FCV</param>
        /// <param name="codigoUsuario">Código do Usuário</param>
        /// <returns>Entidade do contador de alarmes</returns>
        ContadorAlarmes CarregarContadorPorFCV(int codigo, int codigoUsuario);

        /// <summary>
        /// OPERACAO - Carrega os Enlaces Desvios por uma lista de enlaces
        /// </summary>
        /// <param name="enlaces">Lista dos enlaces: F10E001, F10E002, etc.</param>
        /// <returns>Lista de Desvios de enlaces</returns>
        IList<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> enlaces);

        /// <summary>
        /// OPERACAO - Carregar formas para plotagem de alarmes
        /// </summary>
        /// <param name="formas">Códigos das formas (Exemplo: F2OL2035,F2IL1017,F2IL1069)</param>
        /// <returns>Lista de formas com latitude e longitude</returns>
        IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas);

        /// <summary>
        /// OPERACAO - Carregar alarmes por FCV
        /// </summary>
        /// <param name="codLinhaTabela">Código da FCV</param>
        /// <param name="nivelAcesso">NIvel do acesso</param>
        /// <returns>Lista de alarmes</returns>
        IList<VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codLinhaTabela, int nivelAcesso);

        /// <summary>
        /// OPERACAO - Carregar terminal por FCV
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Todos os terminais(com terminais desabilitados) da FCV</returns>
        IEnumerable<LinhaTerminal> CarregarTerminaisPorFCV(int codigoFCV);

        /// <summary>
        /// OPERACAO - Carregar rotogramas por código de linha
        /// </summary>
        /// <param name="codigoLinha">Código da Linha (linha_veiculo)</param>
        /// <returns>Lista de Rotogramas</returns>
        IList<Rotograma> CarregarRotogramas(int codigoLinha);

        /// <summary>
        /// OPERACAO - Carrega LinhaEntidade relacionada a Linha e Grupo de Entidade passados por parâmetro.
        /// </summary>
        /// <param name="codigoLinha">Código da Linha</param>
        /// <param name="codigoGrupoEntidade">Código do grupo de entidade</param>
        /// <returns>Lista de Linha Entidade</returns>
        IList<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(int codigoLinha, int codigoGrupoEntidade);

        /// <summary>
        /// OPERACAO - Carrega LinhaEntidade relacionada a Linhas e Grupos de Entidades passados por parâmetro.
        /// </summary>
        /// <param name="linhasEGrupos">Lista de linhas e grupos de entidade</param>
        /// <returns>Lista de Linha Entidade</returns>
        IList<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(IList<string> linhasEGrupos);

        /// <summary>
        /// OPERACAO - Verifica se existe alguma convocação a partir de um código de alarme.
        /// </summary>
        /// <param name="codigoAlarme">Código do alarme</param>
        /// <returns>Retorna true caso exista uma convocação, porém, se não existir retorna false.</returns>
        bool ExisteConvocacaoParaAlarme(int codigoAlarme);

        /// <summary>
        /// OPERACAO - Verifica se existe alguma convocação a partir de uma coleção de códigos de alarmes.
        /// </summary>
        /// <param name="codigosAlarmes">Códigos dos alarmes</param>
        /// <returns>Retorna true caso exista uma convocação, porém, se não existir retorna false.</returns>
        bool ExisteConvocacaoParaAlarme(IEnumerable<int> codigosAlarmes);

        /// <summary>
        /// OPERACAO - Carrega informações dos alarmes
        /// </summary>
        /// <param name="codigoVeiculoAlarme">Códigodo alarme</param>
        /// <returns>Lista de alarmes</returns>
        IList<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigoAlarme(int codigoVeiculoAlarme);

        /// <summary>
        /// OPERACAO - Carrega Operacoes por empresa
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Lista de operações</returns>
        IEnumerable<Contexto.Comum.Entidades.Operacoes> CarregarOperacoesPorEmpresa(int codigoEmpresa);

        ///<summary>
        /// OPERACAO - Carregar Veiculos por codigo para plotar Veiculo em tempo real;
        /// </summary>
        /// <param name="codigoVeiculo">Código do veiculo Veiculo</param>
        /// <returns>Dados para plotar Veiculo em tempo real</returns>

        Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo);

        /// <summary>
        /// OPERACAO - Carrega o planejamento da Gmap por código do LINHA_VEICULO
        /// </summary>
        /// <param name="codigoLinha">Código do LINHA_VEICULO</param>
        /// <returns>Planejamento da GMAP</returns>
        PlanejamentoDE CarregarPlanejamentoPorCodigoLinha(int codigoLinha);

        /// <summary>
        /// OPERACAO - Mantem o planejamento por código do LINHA_VEICULO
        /// </summary>
        /// <param name="objPlanejamentoDE">Objeto de valor de planejamento</param>
        /// <param name="codigoLinha">Código do LINHA_VEICULO</param>
        /// <returns>Se o planejamento foi realizado com sucesso ou não</returns>
        bool ManterPlanejamentoPorCodigoLinha(PlanejamentoDE objPlanejamentoDE, int codigoLinha);

        /// <summary>
        /// OPERACAO - Carrega justificativas por Regra de Origem
        /// </summary>
        /// <param name="regraOrigem">Regra de origem da justificativa(GMAP, Veiculo_alarme, etc)</param>
        /// <param name="codigoEmpresa">Código da Empresa</param>
        /// <returns>Lista de objetos de valor</returns>
        ListaJustificativas CarregarPorRegraOrigem(string regraOrigem, int codigoEmpresa);

        ///<summary>
        /// OPERACAO - Carrega os enlaces por fcv para o teste da validação de enlaces(Manter após Deploy)
        /// </summary>
        /// <param name="codigoLinhaTabela">Código da FCV (Código da tabela Linha_tabela)</param>
        /// <returns>Lista da entidade de LinhaEnlace</returns>
        List<LinhaEnlace> CarregarEnlacesPorCodigoLinhaFcvTeste(int codigoLinhaTabela);

        ///<summary>
        /// OPERACAO - Carrega TerminalTrocaOP por Fcv
        /// </summary>
        /// <param name="fcv">Código da FCV </param>
        /// <returns>TerminalTrocaOP</returns>
        TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv);

        /// <summary>
        /// OPERACAO - Carrega o histórico de exeução da Fcv
        /// </summary>
        /// <param name="fcv">Código da FCV</param>
        /// <returns>HistoricoExecucaoFCV</returns>
        HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv);

        /// <summary>
        /// Carrega a lista de eventos existentes em Linha_evento
        /// </summary>
        /// <returns>Lista de evento de linha</returns>
        List<int> CarregarEventoLinhaConsulta();

        /// <summary>
        /// OPERACAO - Remover FCV apenas do Cache e das Sessões
        /// </summary>
        /// <param name="fcv">FCV</param>
        void RemoverFcv(int fcv);

        /// <summary>
        /// OPERACAO - Remover FCVs Controle <see cref="LinhaTabelaControle"/>
        /// </summary>
        /// <param name="fcv">FCV</param>
        /// <returns>Se FCV Existe ou não para remover da LinhaTabelaControle</returns>
        bool RemoverFcvsControle(int fcv);

        /// <summary>
        /// OPERACAO - Carrega o itinerario do enlace 
        /// </summary>
        /// <param name="codigoLinha">Códego da linha</param>
        /// <param name="codigoGrupoEntidade">Código do grupo de entidade</param>
        /// <returns>Lista com os enlaces da linha + grupo de entidade</returns>
        List<LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade);

        /// <summary>
        /// OPERAÇÃO - Remove a fcv do cache e atualizar a fcv na lista de fcvs
        /// </summary>
        /// <param name="codigoFCV">Código da fcv</param>
        void RemoverFcvCache(int codigoFCV);
    }
}
