/*
 * Implements the route editor query data contract by handing every query to another implementation
 * of the same contract, which is supplied to the constructor. Each method passes its arguments on
 * in the same order and returns the inner result unchanged, with no conversion or checking in
 * between. The constructor also stores a cache and a common query service next to the inner
 * service. Dispose releases only the inner service, so this wrapper takes over disposing it.
 */
using System;
using System.Collections.Generic;
using Contexto.EditorRotas.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Especificacao;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Filtro;
using InfraEstrutura.Geral;

namespace Dominio.EditorRotas.Servicos.Dados
{
    public class EditorRotasConsultaServicoDadosCache : IEditorRotasConsultaServicoDados
    {
        private ICache _cache;

        /// <summary>
        /// The implementation that answers every query. Because Dispose disposes it, it should not
        /// be shared with code that still uses it after this wrapper is disposed.
        /// </summary>
        private IEditorRotasConsultaServicoDados _servico;
        private IComumConsultaServicoDados _servicoComum;

        /// <summary>
        /// None of the three arguments are checked. A null servico only shows up later, as a
        /// NullReferenceException on the first query or on Dispose.
        /// </summary>
        public EditorRotasConsultaServicoDadosCache(IEditorRotasConsultaServicoDados servico, ICache cache, IComumConsultaServicoDados servicoComum)
        {
            _servico = servico;
            _cache = cache;
            _servicoComum = servicoComum;
        }

        /// <summary>
        /// The cache and the common service are left untouched, so their lifetimes stay with their
        /// owners.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
        }

        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp)
        {
            return _servico.CarregarFormaSetor(codigoSetor, codigoRota, rotaTemp);
        }

        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresUsuario(codigoUsuario);
        }

        /// <summary>
        /// The filter object reaches the inner service unchanged; any paging or filtering behind
        /// ResultGrid happens there.
        /// </summary>
        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(FilterItens filtro)
        {
            return _servico.CarregarSetoresUsuarioFiltrada(filtro);
        }

        /// <summary>
        /// This overload takes the temp flag and returns PacmansMapa items. The one-argument
        /// overload further down returns SetorRotaPacman items instead.
        /// </summary>
        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp)
        {
            return _servico.CarregarPacmans(codigoRota, temp);
        }

        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp)
        {
            return _servico.CarregarRota(codigoRota, rotaTemp);
        }

        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }

        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor)
        {
            return _servico.CarregarRotasSetor(codigoSetor);
        }

        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            return _servico.CarregarVeiculosSetor(codigoSetor, data);
        }

        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa)
        {
            return _servico.CarregarTodosVeiculos(codigoEmpresa);
        }

        /// <summary>
        /// The date range is passed on as given, and no check is made here that dtInicio is before
        /// dtFim.
        /// </summary>
        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            return _servico.CarregarHistorico(codigoVeiculo, dtInicio, dtFim);
        }

        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp)
        {
            return _servico.CarregarInformacaoRotaPorCodigoRota(codigoRota, rotaTemp);
        }


        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario)
        {
            return _servico.CarregarSetores(codigoUsuario);
        }

        public GridEditorRotas CarregarNovaRota(int codigoRota)
        {
            return _servico.CarregarNovaRota(codigoRota);
        }

        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp)
        {
           return _servico.CarregarInconformidades(codigoRota, temp);
        }

        public Veiculo CarregarDadosVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarDadosVeiculo(codigoVeiculo);
        }

        public SetorRealizado CarregarSetoresRealizados(int codigoSetor)
        {
            return _servico.CarregarSetoresRealizados(codigoSetor);
        }

        public IEnumerable<GridEditorRotas> CarregarSetorRotaPorDataAgendada()
        {
            return _servico.CarregarSetorRotaPorDataAgendada();
        }



        public IEnumerable<int> CarregarRotasSemPacmans()
        {
            return _servico.CarregarRotasSemPacmans();
        }

        /// <summary>
        /// This differs from the two-argument CarregarPacmans in both its signature and its element
        /// type. Both forward to the matching inner overload.
        /// </summary>
        public IEnumerable<SetorRotaPacman> CarregarPacmans(int codigoRota)
        {
            return _servico.CarregarPacmans(codigoRota);
        }

        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes()
        {
            return _servico.CarregarRotasTrechosInstrucoes();
        }

        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            return _servico.CarregarSetorRotaHorarioTemp(codigoRota);
        }


        /// <summary>
        /// The default of false applies to callers of this class. Since rotasTemp is always passed
        /// on explicitly, the inner service's own default for that parameter is never used through
        /// this path.
        /// </summary>
        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp = false)
        {
            return _servico.CarregarAgendaSetor(codigoSetor, codigoRota, rotasTemp);
        }

        public IEnumerable<SetorRotaTrechoTemp> CarregarSetorRotaTrechoTemp(int codigoRota)
        {
            return _servico.CarregarSetorRotaTrechoTemp(codigoRota);
        }

        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor)
        {
            return _servico.CarregarPermissaoUsuarioSetor(codigoUsuario, codigoSetor);
        }

        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp)
        {
            return _servico.CarregarItemGridEditorRotas(codigoUsuario, codigoRota, rotasTemp);
        }


        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            return _servico.CarregarAgendaRota(codigoRota, rotasTemp);
        }

        /// <summary>
        /// The description string is forwarded as is, so any matching rules and null handling for
        /// it are those of the inner service.
        /// </summary>
        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool rotaTemp, int codigoEmpresa)
        {
            return _servico.CarregarFormaSetorPorDescricao(descricaoSetor, codigoRota, rotaTemp, codigoEmpresa);
        }
    }
}
