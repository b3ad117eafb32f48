/*
 * Serves a map screen of sectors and vehicle positions, returning most results as JSON strings
 * built with ToJson. Every endpoint that needs a company or user code reads it from the current
 * Membership user cast to UsuarioMembership. Reads go through the query service and writes go
 * through the command service. Loading the grid and saving stopped time both finish by pushing a
 * TempoParado built for the company into the shared HelperTempoParado.Instance. Object mappings
 * are registered on the static AutoMapper configuration whenever a controller instance is
 * constructed.
 */
using AutoMapper;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral.CQRS.Comando;
using Aplicacao.Geral;
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Area.Comum.Filters;
using Area.SetoresShape.ViewModel;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Enumeradores;
using Dominio.SetoresShape.Especificacao.Comparadores;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Helpers;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Web.Mvc;
using System.Web.Security;

namespace Area.SetoresShape.Controllers
{
    public class SetoresShapeController : Controller
    {
        /// <summary>
        /// Query side, used for sectors, user configuration, vehicle types and grid rows.
        /// </summary>
        private readonly ISetoresShapeConsultaServico _servico;
        /// <summary>
        /// Command side, used for every save endpoint.
        /// </summary>
        private readonly ISetoresShapeComandoServico _servicoComando;

        public SetoresShapeController(ISetoresShapeConsultaServico servico, ISetoresShapeComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;
            // These maps go into the global static Mapper, so they are registered again on each
            // construction. IgnorarTempoParado is excluded because the source value is compared
            // against "F" and converted by hand in ConverterTiposVeiculosObjetoValor.
            Mapper.CreateMap<UsuarioConfiguracao, FerramentaConfiguracaoUsuario>();
            Mapper.CreateMap<TipoVeiculo, TiposVeiculosConfiguracaoUsuarioViewModel>()
                .ForMember(x => x.IgnorarTempoParado, opt => opt.Ignore());
        }

        public ActionResult Index()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Assumes the current user is a UsuarioMembership with an Empresa; the view reads
            // ViewBag.UrlMaps to load the Google Maps script with that company's key.
            ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?key=" + usuario.Empresa.ChaveGoogle;
            return View();
        }

        [HttpGet, CompressFilter]
        public string CarregarSetoresShape()
        {
            var setores = _servico.CarregarSetoresAreasECoordenadas();

            if (setores != null)
            {
                // Orders sectors by their total coordinate count, largest first. For example, a
                // sector whose areas have 3 and 4 points (7) comes after one whose single area has
                // 10 points; the count is then dropped and only the sector is serialized.
                var lista = setores
                   .Select(x => new { setor = x, count = x.Areas.Sum(y => y.Coordenadas.Count()) })
                   .OrderByDescending(x => x.count)
                   .ToList();

                return lista.Select(x => x.setor).ToJson();
            }
            else
            {
                // A null result from the service gives an empty body rather than a JSON value.
                return string.Empty;
            }
        }

        [HttpGet]
        public string FerramentaConfiguracaoShape()
        {
            var ferramentaConfiguracaoShapeViewModel = new FerramentaConfiguracaoShapeViewModel();
            return ferramentaConfiguracaoShapeViewModel.ToJson();
        }

        [HttpGet]
        public string CarregarGrid()
        {
            return CarregarGridSetoresShape().ToJson();
        }

        [HttpGet]
        public string FerramentaConfiguracaoMarkers()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var marker = _servico.CarregarConfiguracaoMarkerUsuario(usuario.CodigoUsuario, usuario.CodigoEmpresa);
            var ferramentaConfiguracaoMarkersViewModel = new FerramentaConfiguracaoMarkersViewModel
            {
                Data = marker
            };
            return ferramentaConfiguracaoMarkersViewModel.ToJson();
        }

        [HttpGet]
        public string CarregarConfiguracaoUsuario()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var config = _servico.CarregarConfiguracaoUsuario(usuario.CodigoEmpresa);

            // With no configuration stored for the company, null is returned and the response body
            // is empty.
            if (config == null) return null;

            var objetoView = config.MapearPara<FerramentaConfiguracaoUsuario>();

            return objetoView.ToJson();
        }

        [HttpGet]
        public string CarregarTiposVeiculosConfiguracaoUsuario()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var tiposVeiculos = _servico.CarregarTiposVeiculosConfiguracaoUsuario(usuario.CodigoEmpresa);

            // Null and empty type lists both produce an empty string, so the client must treat an
            // empty body as "no types".
            if (tiposVeiculos != null && tiposVeiculos.Count() > 0)
            {
                var tiposObjVal = ConverterTiposVeiculosObjetoValor(tiposVeiculos);
                return tiposObjVal.ToJson();
            }
            else
            {
                return string.Empty;
            }
        }

        [HttpPost]
        public string SalvarConfiguracoesVeiculosMarkers(ConfiguracaoMarker config)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var retorno = _servicoComando.SalvarConfiguracoesVeiculosMarkers(config, usuario.CodigoUsuario, usuario.CodigoEmpresa);
            return retorno.ToJson();
        }

        [HttpPost]
        public string SalvarTempoParado(string tempoParadoApartir, string tempoParadaAcima, string tiposVeiculosVM)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var tempoVeiculoParado = new TempoParado();
            // The time values are saved first, and their result object is what the endpoint
            // returns, whatever happens to the vehicle types afterwards.
            var configTempoParado = _servicoComando.SalvarTempoVeiculoParado(tempoParadoApartir, tempoParadaAcima, usuario.CodigoEmpresa);

            if (configTempoParado.IsSucesso)
            {
                // Only the hour and minute of the stored value are kept. For example, a stored
                // 00:20:45 becomes 00:20:00, and a missing value becomes zero. On failure, the
                // fields keep whatever new TempoParado() set.
                tempoVeiculoParado.TempoVeiculoParadoApartir = configTempoParado.Resposta.TempoVeiculoParadoApartir.HasValue ? new System.TimeSpan(configTempoParado.Resposta.TempoVeiculoParadoApartir.Value.Hour, configTempoParado.Resposta.TempoVeiculoParadoApartir.Value.Minute, 0) : System.TimeSpan.Zero;
                tempoVeiculoParado.TempoVeiculoParadoAcima = configTempoParado.Resposta.TempoVeiculoParadoAcima.HasValue ? new System.TimeSpan(configTempoParado.Resposta.TempoVeiculoParadoAcima.Value.Hour, configTempoParado.Resposta.TempoVeiculoParadoAcima.Value.Minute, 0) : System.TimeSpan.Zero;
            }

            // tiposVeiculosVM is the client's JSON array of types with their IgnorarTempoParado
            // flags.
            var tiposVeiculos = tiposVeiculosVM.JsonToObject<IEnumerable<TiposVeiculosConfiguracaoUsuario>>();

            if (tiposVeiculos != null)
            {
                var tiposEmpresa = _servico.CarregarTiposVeiculosConfiguracaoUsuario(usuario.CodigoEmpresa);
                // Keeps only posted types whose Codigo belongs to the company, and drops null
                // entries. For example, posted codes 1, 2 and 9 with company codes 1 and 2 leave 1
                // and 2. If the company list is null, the code list is empty and every posted type
                // is discarded.
                var codigosEmpresa = tiposEmpresa != null
                    ? ConverterTiposVeiculosObjetoValor(tiposEmpresa).Select(t => t.Codigo).ToList()
                    : ConverterTiposVeiculosObjetoValor(Enumerable.Empty<TipoVeiculo>()).Select(t => t.Codigo).ToList();
                tiposVeiculos = tiposVeiculos.Where(t => t != null && codigosEmpresa.Contains(t.Codigo)).ToList();
            }

            var veiculos = _servicoComando.SalvarTiposVeiculosConfiguracaoUsuario(tiposVeiculos);

            // The ignored-type list is only attached when the type save succeeds.
            if (veiculos.IsSucesso)
                tempoVeiculoParado.TiposVeiculosIgnorados = tiposVeiculos.Where(r => r.IgnorarTempoParado).ToList();

            // The helper is updated even when the time save failed, using whatever values
            // tempoVeiculoParado holds at that point.
            HelperTempoParado.Instance.SetarConfiguracoesVeiculosParados(tempoVeiculoParado, usuario.CodigoEmpresa);

            return configTempoParado.ToJson();
        }

        [HttpGet]
        public string BuscaValorDefaultAnguloNorteCorrigido()
        {
            string valorDefault = ConfigurationManager.AppSettings["DefaultAnguloNorteCorrigido"];

            if (string.IsNullOrEmpty(valorDefault))
            {
                // Used when the DefaultAnguloNorteCorrigido app setting is missing or empty; the
                // value is returned as a JSON string, not a number.
                valorDefault = "7.55";
            }

            return valorDefault.ToJson();
        }

        [HttpPost]
        public string SalvarUltimasPosicoesVisiveis(int posicaoVisivelDe, int posicaoVisivelAte)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var config = _servicoComando.SalvarUltimasPosicoesVisiveis(posicaoVisivelDe, posicaoVisivelAte, usuario.CodigoEmpresa);

            return config.ToJson();
        }

        [HttpPost]
        public string SalvarFerramentas(bool ferramentaLocalizacao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var retorno = _servicoComando.SalvarFerramenasVisiveis(ferramentaLocalizacao, usuario.CodigoEmpresa);

            return retorno.ToJson();
        }

        private GridSetoresShapeViewModel CarregarGridSetoresShape()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listaVeiculos = usuario.ListaVeiculos;
            var listaOperacoes = usuario.ListaOperacoes;

            // Refreshes the company's stopped-time settings in HelperTempoParado before the
            // vehicle rows are fetched.
            CarregarConfiguracaoTempoParado(usuario.CodigoEmpresa);

            var grid = new GridSetoresShapeViewModel();

            var lista = _servico.CarregarVeiculosPeriodicosGrid()
                            .ToList();

            // A vehicle is kept only if its code is in the user's vehicle list and at least one of
            // its linked operations is in the user's operation list. For example, a vehicle with
            // operations 4 and 7 passes for a user holding operation 7.
            lista = lista.Where(v => listaVeiculos.Contains(v.CodigoVeiculo) && listaOperacoes.Any(op => v.OperacoesVinculadasVeiculo.Select(vop => vop.CodigoOperacao).Contains(op))).ToList();

            lista.ForEach(x =>
            {
                // Removes repeated operations and control groups per row using the domain
                // comparers, so the filter lists and displays below do not show duplicates.
                x.OperacoesVinculadasVeiculo = x.OperacoesVinculadasVeiculo.Distinct(ComparadorOperacaoVinculadaVeiculo.Instance).ToList();
                x.GrupoControle = x.GrupoControle.Distinct(ComparadorGrupoControleVeiculo.Instance).ToList();
            });

            // Wraps the rows with one extra "Acao" column, 70 wide, rendered by the Detalhes
            // formatter as a button with class btn-acao.
            var columns = new GridDalnolia<VeiculoItemGrid>(lista,
                                             new ColumnsNameGridDalnolia("Acao", "Detalhes", "Acao", 70, FormatterDalnolia.Criar(TipoFormatterDalnolia.Detalhes, "Detalhes", "btn-acao", null))
                                         );

            // The listed property names give the preferred column order for the filter.
            var filtro = new FiltroDalnolia<VeiculoItemGrid>(columns,
                                                ordenacaoDesejada: new List<string>() {
                                                    "DataHoraUltimoPeriodico",
                                                    "VelocidadeDisplay",
                                                    "TipoVeiculo",
                                                    "TempoParado",
                                                    "OperacoesVinculadasVeiculo",
                                                    "GrupoControle"
                                                });


            // Gathers operation descriptions from every row; duplicates across vehicles are
            // removed when the checkbox options are built below.
            List<string> listaOperacoesFiltro = new List<string>();
            lista.ForEach(x => { listaOperacoesFiltro.AddRange(x.OperacoesVinculadasVeiculo.Select(y => y.DescricaoOperacao).ToList()); });

            List<string> listaGrupoControle = new List<string>();
            lista.ForEach(x => { listaGrupoControle.AddRange(x.GrupoControle.Select(y => y.DescricaoGrupoControle).ToList()); });

            filtro.AddItemFiltroCheckboxComPesquisa("OperacoesVinculadasVeiculo", "Operação", listaOperacoesFiltro.Distinct().ToList());
            filtro.AddItemFiltroCheckboxComPesquisa("GrupoControle", "Grupo de Controle", listaGrupoControle.Distinct().ToList());
            filtro.AddItemFiltroCheckboxComPesquisa("TipoDeVeiculo", "Tipo Veículo", lista.Select(x => x.TipoDeVeiculo).Distinct().ToList());
            // These three filters use client-side templates named by the third argument instead of
            // checkbox lists.
            filtro.AddItemFiltroPersonalizado("DataHoraUltimoPeriodico", "Data/Hora", "template-filtro-setores-shape-periodo");
            filtro.AddItemFiltroPersonalizado("VelocidadeDisplay", "Velocidade", "template-filtro-setores-shape-velocidade");
            filtro.AddItemFiltroPersonalizado("TempoParado", "Tempo Parado", "template-filtro-setores-shape-tempo-parado");

            grid.Data = columns;
            grid.Filtro = filtro;

            return grid;
        }

        /// <summary>
        /// Builds the company's stopped-time settings and stores them in HelperTempoParado. When
        /// nothing is stored, it falls back to 15 minutes for "from" and 30 minutes for "above".
        /// Stored values are truncated to hour and minute, the same way SalvarTempoParado does.
        /// </summary>
        private void CarregarConfiguracaoTempoParado(int codigoEmpresa)
        {
            var config = new TempoParado();
            var baseconfig = _servico.CarregarConfiguracaoUsuario(codigoEmpresa);
            if (baseconfig != null)
            {
                config.TempoVeiculoParadoApartir = baseconfig.TempoVeiculoParadoApartir.HasValue ? new System.TimeSpan(baseconfig.TempoVeiculoParadoApartir.Value.Hour, baseconfig.TempoVeiculoParadoApartir.Value.Minute, 0) : System.TimeSpan.Zero;
                config.TempoVeiculoParadoAcima = baseconfig.TempoVeiculoParadoAcima.HasValue ? new System.TimeSpan(baseconfig.TempoVeiculoParadoAcima.Value.Hour, baseconfig.TempoVeiculoParadoAcima.Value.Minute, 0) : System.TimeSpan.Zero;
            }
            else
            {
                config.TempoVeiculoParadoApartir = new System.TimeSpan(0, 15, 0);
                config.TempoVeiculoParadoAcima = new System.TimeSpan(0, 30, 0);
            }

            var tipos = _servico.CarregarTiposVeiculosConfiguracaoUsuario(codigoEmpresa);

            // With no types, TiposVeiculosIgnorados keeps the value set by new TempoParado().
            if (tipos != null && tipos.Count() > 0)
            {
                var tiposObjVal = ConverterTiposVeiculosObjetoValor(tipos);
                config.TiposVeiculosIgnorados = tiposObjVal.Where(r => r.IgnorarTempoParado).ToList();
            }

            HelperTempoParado.Instance.SetarConfiguracoesVeiculosParados(config, codigoEmpresa);
        }

        /// <summary>
        /// Lazy iterator, so the conversion runs again each time the result is enumerated. An
        /// IgnorarTempoParado value of exactly "F" maps to false and any other value maps to true.
        /// </summary>
        private IEnumerable<TiposVeiculosConfiguracaoUsuario> ConverterTiposVeiculosObjetoValor(IEnumerable<TipoVeiculo> tiposVeiculos)
        {
            foreach (var tipo in tiposVeiculos)
            {
                yield return new TiposVeiculosConfiguracaoUsuario
                {
                    Codigo = tipo.Codigo,
                    Descricao = tipo.Descricao,
                    IgnorarTempoParado = tipo.IgnorarTempoParado.Equals("F") ? false : true,
                };
            }

        }

        /// <summary>
        /// Posts the current grid rows back and returns whatever subset the query service selects
        /// for the given direction (acima), hour unit and time text.
        /// </summary>
        [HttpPost]
        public string FiltrarTempoParado(List<VeiculoItemGrid> listaGrid, bool acima, TiposHoras tipo, string tempo)
        {
            var list = _servico.FiltrarTempoParado(listaGrid, acima, tipo, tempo);

            return list.ToJson();
        }
    }
}
