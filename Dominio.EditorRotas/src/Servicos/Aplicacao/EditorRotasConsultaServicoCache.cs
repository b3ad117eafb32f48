/*
 * Answers the route editor's queries by building a parameter dictionary from the arguments and
 * calling the generic client with a fixed EditorRotas/Consulta path named after the method. List
 * results come from GetListaObjeto and single objects, including the permission bool, from
 * GetObject; the filtered grid query instead posts a FilterItens body through PostObject. Only
 * CarregarFiltroCache reads the ICache, and it makes no remote call. Dates are converted to UTC
 * and written in the universal sortable format before being sent.
 */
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
    public class EditorRotasConsultaServicoCache : IEditorRotasConsultaServico
    {
        #region Fields

        /// <summary>
        /// Read only by CarregarFiltroCache; Dispose sets it to null, so that method must not be
        /// called after Dispose or it throws a NullReferenceException.
        /// </summary>
        private ICache _cache;
        /// <summary>
        /// Used by every query except CarregarFiltroCache, and disposed by Dispose.
        /// </summary>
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
        /// The cache is not disposed, only its reference dropped; the caller that supplied it still
        /// owns it.
        /// </summary>
        public void Dispose()
        {
            if (_client != null) _client.Dispose();
            if (_cache != null) _cache = null;
        }

        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp)
        {
            // The keys are the parameter names given to the client with the path; bool.ToString
            // writes the flag as True or False.
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                { "codigoSetor", codigoSetor.ToString() },
                { "codigoRota", codigoRota.ToString() },
                { "rotaTemp", rotaTemp.ToString() }
            };

            // GetListaObjeto is used wherever a sequence is expected; single results below use
            // GetObject.
            return _client.GetListaObjeto<SetorArea>("EditorRotas/Consulta/CarregarFormaSetor", route);
        }

        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            // The indexer form overwrites a repeated key, while the collection-initializer form
            // used in CarregarFormaSetor calls Add, which throws ArgumentException on a duplicate
            // key.
            route["codigoUsuario"] = codigoUsuario.ToString();
            return _client.GetListaObjeto<GridEditorRotas>("EditorRotas/Consulta/CarregarSetoresUsuario", route);
        }

        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            // This endpoint's flag key is temp, not rotaTemp as in CarregarRota; each key must
            // stay spelled as each endpoint's parameter.
            route["temp"] = temp.ToString();
            return _client.GetListaObjeto<PacmansMapa>("EditorRotas/Consulta/CarregarPacmans", route);
        }

        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["rotaTemp"] = rotaTemp.ToString();
            return _client.GetListaObjeto<PontosRota>("EditorRotas/Consulta/CarregarRota", route);
        }

        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoEmpresa"] = codigoEmpresa.ToString();
            // One object is expected here, so GetObject is used instead of the list call.
            return _client.GetObject<Configuracoes>("EditorRotas/Consulta/CarregarConfiguracoes", route);
        }

        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoSetor"] = codigoSetor.ToString();
            return _client.GetListaObjeto<RotaSetor>("EditorRotas/Consulta/CarregarRotasSetor", route);
        }

        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoSetor"] = codigoSetor.ToString();
            // The u format does not shift time zones itself, so ToUniversalTime runs first; a
            // local 09:00 at UTC-3 becomes 12:00 written as yyyy-MM-dd HH:mm:ss followed by Z. A
            // DateTime of Unspecified kind is treated as local by ToUniversalTime.
            route["data"] = string.Format("{0:u}", data.ToUniversalTime());
            return _client.GetListaObjeto<VeiculoSetor>("EditorRotas/Consulta/CarregarVeiculosSetor", route);
        }

        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoEmpresa"] = codigoEmpresa.ToString();
            return _client.GetListaObjeto<VeiculoSetor>("EditorRotas/Consulta/CarregarTodosVeiculos", route);
        }

        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoVeiculo"] = codigoVeiculo.ToString();
            route["dtInicio"] = string.Format("{0:u}", dtInicio.ToUniversalTime());
            // Both bounds go through the same UTC conversion, so the range keeps its length; no
            // ordering check is made between them.
            route["dtFim"] = string.Format("{0:u}", dtFim.ToUniversalTime());
            return _client.GetListaObjeto<PontosRota>("EditorRotas/Consulta/CarregarHistorico", route);
        }

        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["rotaTemp"] = rotaTemp.ToString();
            // Single object for the route, fetched with the same codigoRota and rotaTemp keys as
            // CarregarRota.
            return _client.GetObject<InformacaoRota>("EditorRotas/Consulta/CarregarInformacaoRotaPorCodigoRota", route);
        }

        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            return _client.GetListaObjeto<SetorDescricao>("EditorRotas/Consulta/CarregarSetores", route);
        }

        public GridEditorRotas CarregarNovaRota(int codigoRota)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            return _client.GetObject<GridEditorRotas>("EditorRotas/Consulta/CarregarNovaRota", route);
        }

        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            route["temp"] = temp.ToString();
            // The flag is sent under the key temp, like CarregarPacmans.
            return _client.GetListaObjeto<InconformidadesTrechos>("EditorRotas/Consulta/CarregarInconformidades", route);

        }

        public Veiculo CarregarDadosVeiculo(int codigoVeiculo)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoVeiculo"] = codigoVeiculo.ToString();
            return _client.GetObject<Veiculo>("EditorRotas/Consulta/CarregarDadosVeiculo", route);
        }

        public SetorRealizado CarregarSetoresRealizados(int codigoSetor)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoSetor"] = codigoSetor.ToString();
            return _client.GetObject<SetorRealizado>("EditorRotas/Consulta/CarregarSetoresRealizados", route);
        }

        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes()
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            // The empty dictionary means the request carries no parameters, only the path.
            return _client.GetListaObjeto<RotasTrechosInstrucoes>("EditorRotas/Consulta/CarregarRotasTrechosInstrucoes", route);
        }

        //-----------------------Chamadas Cache-------------------//

        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            // The key is derived from the user code alone by GerarChaveCache, so each user has one
            // cached filter slot.
            var cacheFiltro = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            // Returns the cached filter when present; on a miss the result is null, with no
            // fallback to the client.
            if (cacheFiltro != null) return cacheFiltro;
            return null;
        }

        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoRota"] = codigoRota.ToString();
            return _client.GetListaObjeto<SetorRotaHorarioTemp>("EditorRotas/Consulta/CarregarSetorRotaHorarioTemp", route);
        }

        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                {"codigoSetor", codigoSetor.ToString()},
                {"codigoRota", codigoRota.ToString()},
                {"rotasTemp", rotasTemp.ToString()}
            };
            return _client.GetObject<PeriodoVisitaAgendaDto>("EditorRotas/Consulta/CarregarAgendaSetor", route);
        }

        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(int codigoUsuario, List<ItemFiltro> filtro, int skip, int take, string colOrdenada, bool revertSort)
        {
            // Filter list, user code, sort column and direction, skip and take travel together in
            // one body rather than as route parameters, since the filter is a list.
            FilterItens objFiltro = new FilterItens
            {
                Filtro = filtro,
                Codigo = codigoUsuario,
                ColOrdenada = colOrdenada,
                RevertSort = revertSort,
                Skip = skip,
                Take = take
            };
            // The first type argument is the expected reply and the second is the body type.
            return _client.PostObject<ResultGrid<IEnumerable<GridEditorRotas>>, FilterItens>("EditorRotas/Consulta/CarregarSetoresUsuarioFiltrada", objFiltro);
        }

        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            route["codigoSetor"] = codigoSetor.ToString();
            // GetObject is given bool, a value type, so the reply is read as a plain true or
            // false.
            return _client.GetObject<bool>("EditorRotas/Consulta/CarregarPermissaoUsuarioSetor", route);
        }

        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp)
        {
            Dictionary<string, string> route = new Dictionary<string, string>();
            route["codigoUsuario"] = codigoUsuario.ToString();
            route["codigoRota"] = codigoRota.ToString();
            route["rotasTemp"] = rotasTemp.ToString();
            return _client.GetObject<GridEditorRotas>("EditorRotas/Consulta/CarregarItemGridEditorRotas", route);
        }

        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            // The key is spelled rotasTemp, as in CarregarAgendaSetor and
            // CarregarItemGridEditorRotas; keep each spelling matched to its endpoint.
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                {"codigoRota", codigoRota.ToString()},
                {"rotasTemp", rotasTemp.ToString()}
            };
            return _client.GetObject<AgendaRota>("EditorRotas/Consulta/CarregarAgendaRota", route);
        }

        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool temp, int codigoEmpresa)
        {
            // The temp argument is sent under the key rotaTemp, and descricaoSetor is stored as
            // given without ToString, so a null description becomes a null value in the
            // dictionary.
            Dictionary<string, string> route = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString()},
                {"descricaoSetor", descricaoSetor},
                {"codigoRota", codigoRota.ToString()},
                {"rotaTemp", temp.ToString()}
            };
            return _client.GetListaObjeto<SetorArea>("EditorRotas/Consulta/CarregarFormaSetorPorDescricao", route);
        }
        #endregion Methods
    }
}
