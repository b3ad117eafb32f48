/*
 * Wraps read-only calls to a remote service behind the shared generic client. Each method builds
 * either a dictionary of string parameters or a specification from CadastroFormasEspecificacao,
 * sends it to a fixed "CadastroFormas/Consulta/..." route and then shapes what comes back. Methods
 * handle an empty result differently: some return null, CarregarTiposEntidades returns an empty
 * list, and others pass the client's result through unchanged. The constructor registers the
 * RastreamentoHistorico-to-HistoricoOV map, which is the conversion CarregarHistoricoPorData
 * performs.
 */
using AutoMapper;
using Contexto.CadastroFormas.Entidades;
using Dominio.CadastroFormas.Especificacao;
using Dominio.CadastroFormas.Especificacao.Comparador;
using Dominio.CadastroFormas.ObjetoValor;
using Dominio.CadastroFormas.Contratos.Aplicacao;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral;

namespace Dominio.CadastroFormas.Servicos.Aplicacao
{
    /// <summary>
    /// Read-side queries for shapes, entities, vehicles, operations and position history.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public class CadastroFormasConsultaServico : ICadastroFormasConsultaServico
    {
        /// <summary>
        /// Every query goes through this client, and Dispose releases it, so no query should run
        /// after disposal.
        /// </summary>
        private readonly IClienteGenerico _client;

        public CadastroFormasConsultaServico(IClienteGenerico client)
        {
            _client = client;
            // Registers the map each time the service is built, through AutoMapper's static
            // configuration.
            Mapper.CreateMap<RastreamentoHistorico, HistoricoOV>();
        }

        /// <summary>
        /// Duplicates are removed with ComparadorFormas; returns null, not an empty list, when
        /// nothing is found.
        /// </summary>
        public IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>();
            // Every value is sent as text under a named key, so an int such as 15 goes as "15".
            parametros.Add("codigoEmpresa", codigoEmpresa.ToString());

            var objeto = _client.GetListaObjeto<FormaOV>("CadastroFormas/Consulta/CarregarFormas", parametros);

            // Distinct is deferred, so the comparer runs only when the caller enumerates the
            // result; an empty list falls through to null just like a null response.
            if (objeto != null && objeto.Any())
                return objeto.Distinct(ComparadorFormas.Instance);

            return null;
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// Unlike the other lookups, this returns an empty list when nothing is found.
        /// </summary>
        public IEnumerable<TabelasVerticaisEntidades> CarregarTiposEntidades()
        {
            var espec = CadastroFormasEspecificacao.CarregarEntidades();
            // Satisfeita() turns the specification into the filter expression that the client
            // sends with the query.
            var entidades = _client.GetQuery<TabelasVerticaisEntidades>("CadastroFormas/Consulta/CarregarTiposEntidades", espec.Satisfeita());

            if (entidades != null && entidades.Any())
                return entidades.ToList();
            else
                return new List<TabelasVerticaisEntidades>();
        }

        public IEnumerable<Forma> CarregarFormasPorIdentificadorEDescricao(string identificador, string descricao)
        {
            var espec = CadastroFormasEspecificacao.ConsultarFormas(identificador, descricao);
            var formas = _client.GetQuery<Forma>("CadastroFormas/Consulta/ConsultarFormas", espec.Satisfeita());

            // Count() > 0 enumerates the whole result only to test for emptiness, and ToList then
            // copies it once more.
            if (formas != null && formas.Count() > 0)
                return formas.ToList();
            else
                return null;
        }

        public IEnumerable<FormaOV> CarregarFormasFiltro(int codigoEmpresa, string descricao, int entidade, bool referenciaDefinida, bool formaDefinida)
        {
            var parametros = new Dictionary<string, string>();
            parametros.Add("codigoEmpresa", codigoEmpresa.ToString());
            // The description goes as given, so a null or blank filter string reaches the service
            // unchanged.
            parametros.Add("descricao", descricao);
            parametros.Add("entidade", entidade.ToString());
            // bool.ToString yields "True" or "False", and that is the text the service receives
            // for each flag.
            parametros.Add("referenciaDefinida", referenciaDefinida.ToString());
            parametros.Add("formaDefinida", formaDefinida.ToString());

            var formas = _client.GetListaObjeto<FormaOV>("CadastroFormas/Consulta/ConsultarFormasFiltro", parametros);

            if (formas != null && formas.Count() > 0)
                return formas.ToList();
            else
                return null;
        }

        public IEnumerable<EntidadeOV> CarregarEntidadesPorTipoEDescricao(string descricao, int codigoTipoEntidade)
        {
            var parametros = new Dictionary<string, string>();
            parametros.Add("descricao", descricao);
            parametros.Add("codigoTipoEntidade", codigoTipoEntidade.ToString());

            var entidades = _client.GetListaObjeto<EntidadeOV>("CadastroFormas/Consulta/ConsultarEntidadesPorTipo", parametros);

            if (entidades != null && entidades.Count() > 0)
                return entidades.ToList();
            else
                return null;
        }

        public FormaOV CarregarFormasCodigo(int codigoEmpresa, int codigo)
        {
            var parametros = new Dictionary<string, string>();
            parametros.Add("codigoEmpresa", codigoEmpresa.ToString());
            parametros.Add("codigo", codigo.ToString());

            var objeto = _client.GetObject<FormaOV>("CadastroFormas/Consulta/CarregarFormasCodigo", parametros);

            // Both branches return objeto as it is, so a missing shape comes back as null.
            if (objeto != null)
                return objeto;
            else
                return null;
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            var parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());
            // No null or empty handling is done here: the dictionary, keyed by the int from the
            // response, is returned exactly as the client gives it.
            return _client.GetObject<Dictionary<int, List<Veiculo>>>("CadastroFormas/Consulta/CarregarVeiculosPorUsuario", parametros);
        }

        /// <summary>
        /// The query is ordered by DataHora, but the result is re-sorted by Codigo.
        /// </summary>
        public List<HistoricoOV> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            var espec = CadastroFormasEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
            // The DataHora selector and the true flag tell the client how to order the query, and
            // ToList materialises the rows before mapping.
            var historicos = _client.GetQuery<RastreamentoHistorico>("CadastroFormas/Consulta/CarregarRastreamentosHistoricos", espec.Satisfeita(), h => h.DataHora, true).ToList();
            // OrderBy is a stable sort, so records that share a Codigo keep the DataHora order in
            // which they arrived.
            return historicos.MapearListaPara<HistoricoOV>().OrderBy(h => h.Codigo).ToList();
        }

        public IEnumerable<Operacoes> CarregarOperacoes(List<int> codigosOperacoes)
        {
            // Codes are sent as one comma-separated value, e.g. [1,2,3] becomes "1,2,3"; an empty
            // list sends "".
            var espec = new Dictionary<string, string> { { "codigosOperacoes", string.Join(",", codigosOperacoes) } };
            // The result is returned without the null-or-empty handling that the other list
            // lookups apply.
            return _client.GetListaObjeto<Operacoes>("CadastroFormas/Consulta/CarregarOperacoes", espec);
        }
    }
}
