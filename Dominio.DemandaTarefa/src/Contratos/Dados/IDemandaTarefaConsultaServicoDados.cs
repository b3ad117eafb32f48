/*
 * Declares the data-access queries the domain layer calls for demands (Demanda), tasks (Tarefa),
 * their lookup tables, the links between those tables, reports, vehicles, collaborators and app
 * sessions. Many queries are scoped by codigoEmpresa. The lookup tables come in pairs: an EmCache
 * loader and a plain loader that return the same type for the same company. Links between tables
 * are read either as raw int codes through a VinculacaoDemandaTarefa value or through typed
 * per-pair methods. The contract extends IDisposable, so whoever obtains an instance owns it and
 * must dispose it once its queries are done.
 */
namespace Dominio.DemandaTarefa.Contratos.Dados
{
    using System;
    using System.Collections.Generic;
    using Contexto.DemandaTarefa.Entidades;
    using Dominio.DemandaTarefa.Enumeradores;
    using Dominio.DemandaTarefa.ObjetoValor;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
    using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
    using Dominio.DemandaTarefa.ObjetoValor.v2;
    using Fiscal = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.Fiscal;
    using TipoFiscal = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.TipoFiscal;

    public interface IDemandaTarefaConsultaServicoDados : IDisposable
    {
        /// <summary>
        /// The nine EmCache loaders in this block mirror, type for type, the nine plain loaders
        /// that follow. Both forms take only the company code, so any difference in freshness
        /// between them lies in the implementation, not in the signature.
        /// </summary>
        IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa);

        IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa);

        IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa);

        IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa);

        /// <summary>
        /// Fiscal here is the alias declared above and means TabelasDinamicas.Fiscal; every other
        /// Fiscal return in this contract resolves the same way, as does TipoFiscal.
        /// </summary>
        IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa);

        IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa);

        IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa);

        IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa);

        IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa);

        IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa);

        IEnumerable<Regiao> CarregarRegioes(int codigoEmpresa);

        IEnumerable<Setor> CarregarSetores(int codigoEmpresa);

        IEnumerable<Bairro> CarregarBairros(int codigoEmpresa);

        IEnumerable<Fiscal> CarregarFiscais(int codigoEmpresa);

        IEnumerable<Equipe> CarregarEquipes(int codigoEmpresa);

        IEnumerable<TipoServico> CarregarTiposServicos(int codigoEmpresa);

        IEnumerable<SubTipoServico> CarregarSubTiposServicos(int codigoEmpresa);

        IEnumerable<TipoFiscal> CarregarTiposFiscais(int codigoEmpresa);

        /// <summary>
        /// Single-record loaders such as this one, CarregarDetalheDemanda and CarregarTarefa take
        /// only the record code and no company code, so the code by itself must identify the
        /// record.
        /// </summary>
        Demanda CarregarDemanda(int codigoDemanda);

        IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa);

        DetalheDemanda CarregarDetalheDemanda(int codigoDemanda);

        IEnumerable<GridDemanda> CarregarDemandasPorDataAbertura(
            int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<GridDemanda> CarregarDemandasPorDataTermino(
            int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Photo loaders take the parent demand or task code plus the company code, in that order,
        /// and return every photo row as a sequence.
        /// </summary>
        IEnumerable<DemandaApontamentoFoto> CarregarFotosDemanda(
            int codigoDemanda, int codigoEmpresa);

        IEnumerable<TarefaApontamentoFoto> CarregarFotosTarefa(int codigoTarefa, int codigoEmpresa);

        /// <summary>
        /// Generic lookup over a table chosen by a TabelasDemandaTarefa value, whose Description
        /// attribute carries the table code. nomeCampoChave is the key column passed as plain text.
        /// T is constrained to a reference type. The alias members TB_MEDIDA and TB_TIPOSERVICO
        /// have the same values as UnidadeMedida and TipoServico, so either name selects the same
        /// table.
        /// </summary>
        IEnumerable<T> CarregarTabelaVertical<T>(
            int codigoEmpresa, TabelasDemandaTarefa nomeTabela, string nomeCampoChave)
            where T : class;

        /// <summary>
        /// The four raw-code link queries return only int codes for the link named by the
        /// VinculacaoDemandaTarefa value. They differ in the code they are given: a parent group, a
        /// parent record or, for the Invertido form, a child group.
        /// </summary>
        IEnumerable<int> CarregarVinculacao(
            int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao);

        IEnumerable<int> CarregarVinculacao_X_Fiscal(
            int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao);

        IEnumerable<int> CarregarVinculacaoFiscal(
            int codigoEmpresa, int codigoRegistroPai, VinculacaoDemandaTarefa nomeVinculacao);

        IEnumerable<int> CarregarVinculacaoFiscalInvertido(
            int codigoEmpresa, int codigoGrupoFilho, VinculacaoDemandaTarefa nomeVinculacao);

        /// <summary>
        /// The typed per-pair methods fix the link in the method name instead of taking an enum
        /// value, and return the linked entities rather than codes. Their names mirror the links
        /// listed in VinculacaoDemandaTarefa.
        /// </summary>
        IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(
            int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(
            int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai);

        /// <summary>
        /// This reverses Fiscal_Bairro: given a group code it returns Fiscal rows, while
        /// CarregarVinculacao_Fiscal_Bairro returns Bairro rows.
        /// </summary>
        IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai);

        Tarefa CarregarTarefa(int codigoTarefa);

        IEnumerable<GridTarefa> CarregarTarefas(int codigoEmpresa);

        IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(
           int codigoBairro, int codigoEmpresa);

        /// <summary>
        /// Takes no company code. The plural form below takes a list of bairro codes together with
        /// a region code instead.
        /// </summary>
        IEnumerable<Tarefa> CarregarTarefasPorBairro(int codigoBairro);

        IEnumerable<Tarefa> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao);

        IEnumerable<GridTarefa> CarregarTarefasPorPeriodo(
            int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<GridTarefa> CarregarTarefasPorPeriodoFim(
            int codigoEmpresa, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<Demanda> CarregarRelatorioDemandas(List<int> listaDemandas);

        DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa);

        Usuario CarregarUsuarioPorCodigo(int codigoUsuario);

        LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa);

        /// <summary>
        /// This overload and the next differ in argument count and in return shape. Passing a setor
        /// code returns the TarefaApontamentos aggregate, while the task code alone returns a plain
        /// List of TarefaApontamento.
        /// </summary>
        TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor);

        List<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa);

        List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(
            int codigoTarefa, int codigoEmpresa);

        List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(
            int codigoDemanda, int codigoEmpresa);

        IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(
            int codigoEmpresa, List<int> listaDemandas);

        IEnumerable<Empresa> CarregarEmpresas();

        bool TemConfiguracaoEmpresa(int codigoEmpresa);

        IEnumerable<Tarefa> RelatorioTarefa(List<int> listaTarefas);

        IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefaExcel(
            int codigoEmpresa, List<int> listaTarefas);

        IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa);

        VeiculoPosicao CarregarVeiculoUltimaPosicaoStatus(int codigoVeiculo);

        VeiculoIcone CarregarIconeVeiculo(int codigoTipo);

        IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos);

        /// <summary>
        /// quantidade is nullable, so callers may pass null rather than a count.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(
            int codigoVeiculo, DateTime dataBusca, int? quantidade);

        FormaColeta CarregarFormaPorEntidade(int codigoGrupo);

        IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos);

        void AtualizarCacheDemandaTarefa();

        IEnumerable<Fiscal> CarregarUsuarioPorEmpresa(int codigoEmpresa);

        IEnumerable<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro> CarregarNivelAcesso(
            int codigoEmpresa, int codigoUsuario);

        /// <summary>
        /// The TipoForma value tells which level, MacroSetor, Setor, Regiao or Bairro, codigoGrupo
        /// belongs to. The same pattern applies to CarregarTarefasPorEntidade.
        /// </summary>
        IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(
            int codigoGrupo, TipoForma tipoForma, int codigoEmpresa);

        IEnumerable<TarefaOV> CarregarTarefasPorEntidade(
            int codigoGrupo, TipoForma tipoForma, int codigoEmpresa);

        IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> listaCodigos, int codigoEmpresa);

        List<FiscalDadoApoioHash> RefazerHashsUsuariosPorDadosDeApoio();

        DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario);

        IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> listaCodigos, int codigoEmpresa);

        RegistroDispositivoFiscolApp CarregarRegistroDispositivoPorSessaoFiscal(int codigoFiscal);

        /// <summary>
        /// Sessões do aplicativo cujo dispositivo usa o registration id informado.
        /// </summary>
        IEnumerable<Contexto.DemandaTarefa.Entidades.FiscolApp.FiscolAppSessao> CarregarSessoesPorRegistrationId(string registrationId);

        IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(
            int codigoDemanda, int codigoEmpresa);

        GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa);

        GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa);

        IEnumerable<Usuario> CarregarUsuariosSistemaPorEmpresa(int codigoEmpresa);

        /// <summary>
        /// These plural grid loaders put codigoEmpresa first, whereas CarregarDemandasPorCodigo and
        /// CarregarTarefasPorCodigo put the list first.
        /// </summary>
        IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(
            int codigoEmpresa, List<int> codigosDemandas);

        IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(
            int codigoEmpresa, List<int> codigosTarefas);

        DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario);

        /// <summary>
        /// Returns a string rather than a Colaborador, so callers get a single text value for the
        /// matricula.
        /// </summary>
        string CarregarColaboradorPorMatricula(string matricula, int codigoEmpresa);

        IEnumerable<Colaborador> CarregarTabelaVerticalColaborador(int codigoEmpresa);

        IEnumerable<Medidas> CarregarMedidasEmCache(int codigoEmpresa);

        IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda);

        IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(
            int codigoEmpresa, int codigoGrupoPai);

        IEnumerable<Colaborador> CarregarColaboradorEmCache(int codigoEmpresa);

        IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(
            int codigoTarefa, int codigoEmpresa);
    }
}
