/*
 * Declares the read-side contract for demands (Demanda) and tasks (Tarefa). It covers
 * company-scoped lookup lists, grid rows filtered by date range or by code lists, and detail,
 * photo, report and change-history queries. It also covers one-level parent-to-child links across
 * location, service and inspector hierarchies, and vehicle position queries. Because it extends
 * IDisposable, whoever holds an instance should dispose it when done, for example with a using
 * block. CarregarNivelAcesso returns the same element type that the three location-linking methods
 * take as their first argument, so its result can be passed straight into them.
 */
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura.Acesso;
using System;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Contratos.Aplicacao
{
    public interface IDemandaTarefaConsultaServico : IDisposable, IProviderServico
    {
        #region Medidas

        /// <summary>
        /// Each lookup in this region takes only the company code and returns a sequence of one
        /// catalog type; the contract sets no order and no result for an unknown code.
        /// </summary>
        IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa);

        IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa);

        IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa);

        IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa);

        IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa);

        IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa);

        IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa);

        IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa);

        IEnumerable<Medidas> CarregarUnidadesMedidaEmCache(int codigoEmpresa);

        IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa);

        #endregion

        #region Grid

        /// <summary>
        /// Returns the unfiltered grid for a company; the two overloads below return the same row
        /// type narrowed by opening date or end date between dataInicial and dataFinal.
        /// </summary>
        IEnumerable<GridDemanda> CarregarGridDemandas(int codigoEmpresa);

        DetalheDemanda CarregarDetalheDemanda(int codigoDemanda);

        /// <summary>
        /// Photo queries take the company code plus the demand or task code, while
        /// CarregarDetalheDemanda takes the demand code alone.
        /// </summary>
        IEnumerable<GaleriaFotoDemanda> CarregarFotosDemanda(int codigoEmpresa, int codigoDemanda);

        IEnumerable<GaleriaFotoTarefa> CarregarFotosTarefa(int codigoEmpresa, int codigoTarefa);

        IEnumerable<GridDemanda> CarregarGridDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<GridDemanda> CarregarGridDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<GridTarefa> CarregarGridTarefas(int codigoEmpresa);

        #endregion

        #region Vinculacao Localizacao (regiao - setor - bairro)

        /// <summary>
        /// Each method returns the children of codigoGrupoPai one level down the chain its name
        /// gives: macro sector to region, region to sector, sector to district. It also receives a
        /// list of the entries CarregarNivelAcesso returns.
        /// </summary>
        IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(IEnumerable<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(IEnumerable<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(IEnumerable<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai);

        #endregion

        #region Vinculacao TipoServico

        IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai);

        #endregion

        #region Vinculacao Fiscal

        /// <summary>
        /// Unlike the location chain, these links take no access-level list; codigoGrupoPai is the
        /// parent in the pair the method name gives.
        /// </summary>
        IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai);

        #endregion

        #region Vinculação Demanda Tarefa

        IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa);

        IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscais(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<TarefaOV> CarregarTarefasPorBairro(int codigoBairro);

        /// <summary>
        /// Takes a list of district codes together with a region code, whereas the single-district
        /// overload above takes only the district.
        /// </summary>
        IEnumerable<TarefaOV> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao);

        #endregion

        #region Consultas Paginadas

        IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa);

        DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa);

        /// <summary>
        /// Report queries receive demand or task codes as one string, not a list. The plain and
        /// Excel variants take the company code in opposite positions, so each call needs its
        /// argument order checked.
        /// </summary>
        IEnumerable<RelatorioDemanda> CarregarRelatorioDemandas(string listaDemandas, int codigoEmpresa);

        Contexto.DemandaTarefa.Entidades.LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa);

        /// <summary>
        /// One overload takes a sector code and returns a single aggregate; the other takes only
        /// the task code and returns the raw entity rows.
        /// </summary>
        TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor);

        IEnumerable<Contexto.DemandaTarefa.Entidades.TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa);

        IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa);

        IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, string listaDemandas);

        IEnumerable<RelatorioTarefa> CarregarRelatorioTarefas(string listaTarefas, int codigoEmpresa);

        IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefasExcel(int codigoEmpresa, string listaTarefas);

        #endregion

        /// <summary>
        /// The only member with no parameters and no return value.
        /// </summary>
        void AtualizarCacheDemandaTarefa();

        IEnumerable<Contexto.DemandaTarefa.Entidades.Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa);

        IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos);

        FormaColeta CarregarFormaPorEntidade(int codigoGrupo);

        VeiculoPosicao CarregarUltimaPosicaoVeiculo(int codigoVeiculo);

        VeiculoIcone CarregarIconeVeiculo(int codigoTipo);

        IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos);

        IEnumerable<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario);

        /// <summary>
        /// Returns a concrete List rather than IEnumerable, for one vehicle around the time given
        /// in horaHistorico.
        /// </summary>
        List<Historico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime horaHistorico);

        IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas);

        /// <summary>
        /// codigoGrupo is read together with tipoForma, which states what kind of entity the code
        /// refers to.
        /// </summary>
        IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, Enumeradores.TipoForma tipoForma, int codigoEmpresa);

        IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigosTarefas);

        IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, Enumeradores.TipoForma tipoForma, int codigoEmpresa);

        IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> codigosDemandas, int codigoEmpresa);

        IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> codigoTarefas, int codigoEmpresa);

        /// <summary>
        /// Returns a single description string for field nomeCampo of the chosen table, scoped by
        /// company and group.
        /// </summary>
        string CarregarDescricaoTabelaVerticalEvento(int codigoEmpresa, Enumeradores.TabelasDemandaTarefa tabelasDemandaTarefa, string nomeCampo, int codigoGrupo);

        IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa);

        IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa);

        GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa);

        IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda, int codigoEmpresa);

        IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa);

        IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoTipoServico);

        IEnumerable<Colaborador> CarregarColaboradores(int codigoEmpresa);

        Contexto.DemandaTarefa.Entidades.Tarefa CarregarTarefa(int codigo);

        Contexto.DemandaTarefa.Entidades.Demanda CarregarDemanda(int codigo);
    }
}
