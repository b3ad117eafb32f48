/*
 * Web API endpoints that change exclusion lists through the injected command service. ExcluirItem
 * removes one entry and reports the outcome as a bool, while SalvarListaExclusao saves a list and
 * converts the returned entities into view models. That conversion registers AutoMapper maps in
 * its static configuration and keeps only rows whose Apagado is "F". It then groups each row's
 * coordinates into terminal view models sorted by Descricao.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using Dominio.ListaExclusao.Contratos.Aplicacao;
using Area.Operacao.ViewModels.ListaExclusao;
using Contexto.Operacao.Entidades;
using Aplicacao.Geral;
using Dominio.ListaExclusao.Especificacao.Comparador;
using Dominio.ListaExclusao.ObjetoValor;

namespace Area.Operacao.Controllers.ListaExclusao.Api
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    public class ListaExclusaoComandoController : ApiController
    {
        private readonly IListaExclusaoComandoServico _comando;

        public ListaExclusaoComandoController(IListaExclusaoComandoServico comandoServico)
        {
            this._comando = comandoServico;
        }

        [HttpPost]
        public bool ExcluirItem(ItemExclusaoViewModel itemLista)
        {
            var retorno = this._comando.ExcluirListaExclusao(itemLista.Codigo, itemLista.CodigoGrupoEntidade, itemLista.CodigoProjeto);

            // The service result carries an Erro flag and the endpoint exposes only its negation,
            // so true means the removal raised no error.
            return !retorno.Erro;
        }

        [HttpPost]
        public RetornoListaExclusao SalvarListaExclusao(ListaExclusaoViewModel listaExclusao)
        {
            AutoMapper.Mapper.CreateMap<ProjetoEnlaceExclusao, ProjetoExclusaoViewModel>();

            var retorno = this._comando.SalvarListaExclusao(listaExclusao.CodigoEnlace, listaExclusao.Lista, listaExclusao.CodigoProjeto);

            List<ProjetoExclusaoViewModel> listaRetorno = new List<ProjetoExclusaoViewModel>();

            // A null result or a null Lista yields Sucesso false with an empty list, while a
            // non-null but empty Lista still yields Sucesso true.
            if (retorno != null && retorno.Lista != null)
            {
                AutoMapper.Mapper.CreateMap<ProjetoEnlaceExclusao, ProjetoListaExclusaoFCV>();
                AutoMapper.Mapper.CreateMap<TerminalCoordenadas, ProjetoTerminalCoordenada>();

                if (retorno.Lista.Count > 0)
                {
                    foreach (ProjetoEnlaceExclusao item in retorno.Lista.Where(a => a.Apagado == "F"))
                    {
                        var itemLinha = item.MapearPara<ProjetoListaExclusaoFCV>();

                        // Distinct keeps the first coordinate of each group that
                        // ComparadorTerminalCoordenada treats as equal, so five coordinates
                        // holding two duplicate pairs give three entries.
                        var itemLinhaCoordenadaDistinct = itemLinha.Coordenadas.Distinct(ComparadorTerminalCoordenada.Instance).ToList();

                        var coordenadasTerminais = GetCoordenadasTerminais(itemLinha.Coordenadas, itemLinhaCoordenadaDistinct);

                        listaRetorno.Add(new ProjetoExclusaoViewModel(itemLinha, coordenadasTerminais));
                    }
                }

                return new RetornoListaExclusao() { Sucesso = true, Lista = listaRetorno };
            }

            return new RetornoListaExclusao() { Sucesso = false, Lista = listaRetorno };
        }

        /// <summary>
        /// Builds one TerminalViewModel per distinct coordinate and hands each one the full
        /// undeduplicated list as well, then sorts the result by Descricao.
        /// </summary>
        private List<TerminalViewModel> GetCoordenadasTerminais(List<ProjetoTerminalCoordenada> terminais, List<ProjetoTerminalCoordenada> terminaisCoordenadas)
        {
            var linhaTerminais = new List<TerminalViewModel>();

            foreach (var terminalCoord in terminaisCoordenadas)
            {
                linhaTerminais.Add(new TerminalViewModel(terminalCoord, terminais));
            }

            return linhaTerminais.OrderBy(r => r.Descricao).ToList();
        }

    }
}
