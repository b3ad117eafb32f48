/*
 * Read-only contract for the route editor's application layer. Every member loads data, and none
 * takes a command or returns a command response. Most queries are keyed by integer codes for
 * sector, route, user, company or vehicle, and several also take a boolean temp flag next to the
 * route code. Because it extends IDisposable, callers should dispose the implementation when they
 * are done with it.
 */
using System;
using System.Collections.Generic;
using Dominio.EditorRotas.ObjetoValor;
using Contexto.EditorRotas.Entidades;
using InfraEstrutura.Filtro;

namespace Dominio.EditorRotas.Contratos.Aplicacao
{
    public interface IEditorRotasConsultaServico : IDisposable
    {
        IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp);
        IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario);
        IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp);
        IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp);
        Configuracoes CarregarConfiguracoes(int codigoEmpresa);
        IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor);
        IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data);
        IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa);
        IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim);
        InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp);
        IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario);
        GridEditorRotas CarregarNovaRota(int codigoRota);
        bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor);
        IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp);
        GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp);
        Veiculo CarregarDadosVeiculo(int codigoVeiculo);
        SetorRealizado CarregarSetoresRealizados(int codigoSetor);
        IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes();
        /// <summary>
        /// This query has no counterpart in the data-layer query interface.
        /// </summary>
        ObjetoFiltro CarregarFiltroCache(int codigoUsuario);
        IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota);
        PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp);
        /// <summary>
        /// This is the paged grid query: skip and take select the page, and colOrdenada and
        /// revertSort control ordering. The result comes wrapped in ResultGrid. The data-layer
        /// counterpart takes a single FilterItens instead of these separate arguments.
        /// </summary>
        ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(int codigoUsuario, List<ItemFiltro> filtro, int skip, int take, string colOrdenada, bool revertSort);
        AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp);
        IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool temp, int codigoEmpresa);
    }
}
