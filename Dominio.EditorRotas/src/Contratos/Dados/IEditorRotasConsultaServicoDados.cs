/*
 * Read-side contract for the route editor's data layer. It mirrors the application query
 * interface, with a few differences. It adds CarregarRotasSemPacmans,
 * CarregarSetorRotaPorDataAgendada, CarregarSetorRotaTrechoTemp and a second CarregarPacmans. It
 * lacks CarregarFiltroCache, and it receives the filtered grid request as one FilterItens. It
 * extends IDisposable.
 */
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Filtro;
using System;
using System.Collections.Generic;

namespace Dominio.EditorRotas.Contratos.Dados
{
    public interface IEditorRotasConsultaServicoDados : IDisposable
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
        Veiculo CarregarDadosVeiculo(int codigoVeiculo);
        SetorRealizado CarregarSetoresRealizados(int codigoSetor);
        IEnumerable<GridEditorRotas> CarregarSetorRotaPorDataAgendada();
        IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes();
        /// <summary>
        /// Returns bare route codes rather than entities.
        /// </summary>
        IEnumerable<int> CarregarRotasSemPacmans();
        /// <summary>
        /// This CarregarPacmans overload takes only the route code and returns SetorRotaPacman rows
        /// instead of PacmansMapa. The compiler picks it by argument count.
        /// </summary>
        IEnumerable<SetorRotaPacman> CarregarPacmans(int codigoRota);
        IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota);
        /// <summary>
        /// The default for rotasTemp belongs to this interface only. C# applies it at compile time
        /// when the call goes through this interface type. A call made on the implementing class
        /// gets no default unless that class declares one.
        /// </summary>
        PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp = false);
        IEnumerable<SetorRotaTrechoTemp> CarregarSetorRotaTrechoTemp(int codigoRota);
        ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(FilterItens filtro);
        GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp);
        AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp);
        IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool rotaTemp, int codigoEmpresa);
    }
}
