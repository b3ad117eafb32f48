/*
 * Read-only Web API endpoints over the injected query service. Get loads the projects of the
 * logged-in user's company and keeps rows whose Apagado is "F". For each project it gathers the
 * coordinates of all its terminals into one list and turns them into terminal view models.
 * CarregarProjetosLinhasEnlaces returns one project's lines and links as JSON text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using Dominio.ListaExclusao.Contratos.Aplicacao;
using Area.Operacao.ViewModels.ListaExclusao;
using InfraEstrutura.Acesso;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Dominio.ListaExclusao.Especificacao.Comparador;
using Dominio.ListaExclusao.ObjetoValor;
using Contexto.Operacao.Entidades;

namespace Area.Operacao.Controllers.ListaExclusao.Api
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    public class ListaExclusaoConsultaController : ApiController
    {
        private readonly IListaExclusaoConsultaServico _consulta;

        public ListaExclusaoConsultaController(IListaExclusaoConsultaServico consultaServico)
        {
            this._consulta = consultaServico;
            // Registers these five maps in AutoMapper's static configuration each time the
            // controller is constructed, before any action runs.
            AutoMapper.Mapper.CreateMap<ProjetoFCV, ProjetoViewModel>();
            AutoMapper.Mapper.CreateMap<ProjetoLinhaFCV, ProjetoLinhaViewModel>();
            AutoMapper.Mapper.CreateMap<ProjetoEnlaceExclusao, ProjetoListaExclusaoFCV>();
            AutoMapper.Mapper.CreateMap<ProjetoTerminal, ProjetoTerminalFCV>();
            AutoMapper.Mapper.CreateMap<TerminalCoordenadas,ProjetoTerminalCoordenada>();
        }

        // GET: /ListaExclusaoConsulta/

        public List<ProjetoViewModel> Get()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            IEnumerable<ProjetoFCV> fcvs = this._consulta.CarregarFCVs(usuario.Empresa.Codigo);

            // Null is returned when nothing is loaded, but an empty list is returned when every
            // project has an Apagado other than "F", so callers can receive two different empty
            // results.
            if (fcvs != null && fcvs.Count() > 0)
            {
                List<ProjetoViewModel> lista = new List<ProjetoViewModel>();

                foreach (var item in fcvs.Where(a => a.Apagado == "F"))
                {
                    var coordenadas = new List<ProjetoTerminalCoordenada>();

                    // The coordinates of every terminal of the project are flattened into one
                    // list, so duplicates across terminals are merged by the Distinct that
                    // follows.
                    item.ProjetosTerminais.ToList().ForEach(t => coordenadas.AddRange(t.Coordenadas));
                    var coordenadasDistinct = coordenadas.Distinct(ComparadorTerminalCoordenada.Instance).ToList();

                    var terminaisCoordenadas = GetCoordenadasTerminais(coordenadas, coordenadasDistinct);

                    lista.Add(new ProjetoViewModel(item, terminaisCoordenadas));
                }
                return lista;
            }
            return null;
        }       

        /// <summary>
        /// Works like the command controller's helper: it builds one TerminalViewModel per distinct
        /// coordinate, gives each the full list, and orders the result by Descricao.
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

        [HttpGet]
        public string CarregarProjetosLinhasEnlaces(int codigoProjetoFCV)
        {
            var lista = this._consulta.CarregarProjetoLinhasEnlacesComListaExclusaoEntidades(codigoProjetoFCV);
            // A null service result becomes an empty string rather than JSON.
            if (lista != null)
            {
                return lista.ToJson();
            }
            return string.Empty;
        }
    }
}
