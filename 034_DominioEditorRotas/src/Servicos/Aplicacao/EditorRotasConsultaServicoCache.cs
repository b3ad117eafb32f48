#region Refs

using System;
using System.Collections.Generic;
using Contexto.EditorRotas.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.EditorRotas.Contratos.Aplicacao;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Filtro;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorRotas.Servicos.Aplicacao
{
    /// <summary>
    /// Does the actual work: builds a dictionary of route parameters and asks the generic client
    /// for each endpoint under "EditorRotas/Consulta/". Despite the name, only the saved filter is
    /// read from the cache.
    /// </summary>
    public class EditorRotasConsultaServicoCache : IEditorRotasConsultaServico
    {
        #region Fields

        private ICache _cache;
        private IClienteGenerico _client;

        #endregion Fields
        #region .ctor
        public EditorRotasConsultaServicoCache(ICache cache, IClienteGenerico client)
        {
            _cache = cache;
            _client = client;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Drops the cache reference without disposing it, since the cache is owned by whoever
        /// supplied it; the client, however, is disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_client != null) _client.Dispose();
            if (_cache != null) _cache = null;
        }

        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp)
        {
            // Key names must match the parameter names the remote endpoint expects; renaming one
            // breaks the call without a compile error.
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                { "codigoSetor", codigoSetor.ToString() },
                { "codigoRota", codigoRota.ToString() },
                { "rotaTemp", rotaTemp.ToString() }
            };

            IEnumerable<SetorArea> lstSetorArea = _client.GetListaObjeto<SetorArea>("EditorRotas/Consulta/CarregarFormaSetor", route);

            return lstSetorArea;
        }

        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            IEnumerable<GridEditorRotas> lstSetoresUsuario = _client.GetListaObjeto<GridEditorRotas>("EditorRotas/Consulta/CarregarSetoresUsuario", route);
            return lstSetoresUsuario;
        }

        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["temp"] = temp.ToString();
            IEnumerable<PacmansMapa> lstpacmans = _client.GetListaObjeto<PacmansMapa>("EditorRotas/Consulta/CarregarPacmans", route);
            return lstpacmans;
        }

        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["rotaTemp"] = rotaTemp.ToString();
            IEnumerable<PontosRota> lstpontosRota = _client.GetListaObjeto<PontosRota>("EditorRotas/Consulta/CarregarRota", route);
            return lstpontosRota;
        }

        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoEmpresa"] = codigoEmpresa.ToString();
            Configuracoes configuracoes = _client.GetObject<Configuracoes>("EditorRotas/Consulta/CarregarConfiguracoes", route);
            return configuracoes;
        }

        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoSetor"] = codigoSetor.ToString();
            IEnumerable<RotaSetor> lstRotaSetor = _client.GetListaObjeto<RotaSetor>("EditorRotas/Consulta/CarregarRotasSetor", route);
            return lstRotaSetor;
        }

        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoSetor"] = codigoSetor.ToString();
            // Dates are converted to UTC and sent in the "u" sortable format, e.g. 14:30 local at
            // UTC-3 becomes "2000-01-01 17:30:00Z", so the server receives an unambiguous instant.
            route["data"] = string.Format("{0:u}", data.ToUniversalTime());
            IEnumerable<VeiculoSetor> lstVeiculoSetor = _client.GetListaObjeto<VeiculoSetor>("EditorRotas/Consulta/CarregarVeiculosSetor", route);
            return lstVeiculoSetor;
        }

        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoEmpresa"] = codigoEmpresa.ToString();
            IEnumerable<VeiculoSetor> lstVeiculoSetor = _client.GetListaObjeto<VeiculoSetor>("EditorRotas/Consulta/CarregarTodosVeiculos", route);
            return lstVeiculoSetor;
        }

        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoVeiculo"] = codigoVeiculo.ToString();
            // Both ends of the range are converted the same way; a DateTime of unspecified kind is
            // treated as local by ToUniversalTime.
            route["dtInicio"] = string.Format("{0:u}", dtInicio.ToUniversalTime());
            route["dtFim"] = string.Format("{0:u}", dtFim.ToUniversalTime());
            IEnumerable<PontosRota> lstPontosRota = _client.GetListaObjeto<PontosRota>("EditorRotas/Consulta/CarregarHistorico", route);
            return lstPontosRota;
        }

        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["rotaTemp"] = rotaTemp.ToString();
            InformacaoRota informacaoRota = _client.GetObject<InformacaoRota>("EditorRotas/Consulta/CarregarInformacaoRotaPorCodigoRota", route);
            return informacaoRota;
        }

        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            IEnumerable<SetorDescricao> lstDescricaoSetor = _client.GetListaObjeto<SetorDescricao>("EditorRotas/Consulta/CarregarSetores", route);
            return lstDescricaoSetor;
        }

        public GridEditorRotas CarregarNovaRota(int codigoRota)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            GridEditorRotas novaRota = _client.GetObject<GridEditorRotas>("EditorRotas/Consulta/CarregarNovaRota", route);
            return novaRota;
        }

        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["temp"] = temp.ToString();
            IEnumerable<InconformidadesTrechos> lstInconformidades = _client.GetListaObjeto<InconformidadesTrechos>("EditorRotas/Consulta/CarregarInconformidades", route);
            return lstInconformidades;

        }

        public Veiculo CarregarDadosVeiculo(int codigoVeiculo)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoVeiculo"] = codigoVeiculo.ToString();
            Veiculo veiculo = _client.GetObject<Veiculo>("EditorRotas/Consulta/CarregarDadosVeiculo", route);
            return veiculo;
        }

        public SetorRealizado CarregarSetoresRealizados(int codigoSetor)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoSetor"] = codigoSetor.ToString();
            SetorRealizado setorRealizado = _client.GetObject<SetorRealizado>("EditorRotas/Consulta/CarregarSetoresRealizados", route);
            return setorRealizado;
        }

        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes()
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            // An empty dictionary still has to be passed; this endpoint takes no parameters.
            IEnumerable<RotasTrechosInstrucoes> lstRotasTrechosInstrucoes = _client.GetListaObjeto<RotasTrechosInstrucoes>("EditorRotas/Consulta/CarregarRotasTrechosInstrucoes", route);
            return lstRotasTrechosInstrucoes;
        }

        //-----------------------Chamadas Cache-------------------//

        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            // Only call served from the cache rather than the remote service; the key is derived
            // from the user code alone.
            var cacheFiltro = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            // A cache miss yields null; there is no fallback to the remote service.
            if (cacheFiltro != null) return cacheFiltro;
            return null;
        }

        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            var setorRotaHorarioTemp = _client.GetListaObjeto<SetorRotaHorarioTemp>("EditorRotas/Consulta/CarregarSetorRotaHorarioTemp", route);
            return setorRotaHorarioTemp;
        }

        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                {"codigoSetor", codigoSetor.ToString()},
                {"codigoRota", codigoRota.ToString()},
                {"rotasTemp", rotasTemp.ToString()}
            };
            PeriodoVisitaAgendaDto periodoVisita = _client.GetObject<PeriodoVisitaAgendaDto>("EditorRotas/Consulta/CarregarAgendaSetor", route);

            return periodoVisita;
        }

        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(int codigoUsuario, List<ItemFiltro> filtro, int skip, int take, string colOrdenada, bool revertSort)
        {
            // Filtering goes as a POST body rather than route parameters, because the filter list
            // does not fit in key/value strings.
            FilterItens objFiltro = new FilterItens
            {
                Filtro = filtro,
                Codigo = codigoUsuario,
                ColOrdenada = colOrdenada,
                RevertSort = revertSort,
                Skip = skip,
                Take = take
            };
            // The response type wraps the page of rows; the exact paging semantics of skip and
            // take are decided by the server.
            ResultGrid<IEnumerable<GridEditorRotas>> listagem = _client.PostObject<ResultGrid<IEnumerable<GridEditorRotas>>, FilterItens>("EditorRotas/Consulta/CarregarSetoresUsuarioFiltrada", objFiltro);
            return listagem;
        }

        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            route["codigoSetor"] = codigoSetor.ToString();
            // A bool cannot be null, so an empty or unparsable response depends on how GetObject
            // handles value types.
            bool exibir = _client.GetObject<bool>("EditorRotas/Consulta/CarregarPermissaoUsuarioSetor", route);
            return exibir;
        }

        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            route["codigoRota"] = codigoRota.ToString();
            route["rotasTemp"] = rotasTemp.ToString();
            GridEditorRotas itemGridRota = _client.GetObject<GridEditorRotas>("EditorRotas/Consulta/CarregarItemGridEditorRotas", route);
            return itemGridRota;
        }

        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                {"codigoRota", codigoRota.ToString()},
                {"rotasTemp", rotasTemp.ToString()}
            };
            AgendaRota agendaRota = _client.GetObject<AgendaRota>("EditorRotas/Consulta/CarregarAgendaRota", route);
            return agendaRota;
        }

        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool temp, int codigoEmpresa)
        {
            // The description goes in unconverted; a null description puts a null value into the
            // parameter map.
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString()},
                {"descricaoSetor", descricaoSetor},
                {"codigoRota", codigoRota.ToString()},
                {"rotaTemp", temp.ToString()}
            };
            IEnumerable<SetorArea> setorAreas = _client.GetListaObjeto<SetorArea>("EditorRotas/Consulta/CarregarFormaSetorPorDescricao", route);
            return setorAreas;
        }
        #endregion Methods
    }
}
