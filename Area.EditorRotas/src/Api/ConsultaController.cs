/*
 * Read-only Web API endpoints for the route editor. Every action passes its arguments unchanged to
 * the injected IEditorRotasConsultaServicoDados and returns that service's result for Web API to
 * serialize. All actions are GET except CarregarSetoresUsuarioFiltrada, which reads its filter
 * from the request body. Simple parameters bind from the query string by their exact names and
 * have no defaults, so each one must be present for its action to match. The route flag, for
 * example, must be sent under whatever name that action's own signature uses.
 */
using System.Web.Http;

using System.Collections.Generic;

using Dominio.EditorRotas.Contratos.Dados;

using Contexto.EditorRotas.Entidades;

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Filtro;

using System;
namespace Area.EditorRotas.Controllers.Api
{
    public class ConsultaController : ApiController
    {
        /// <summary>
        /// The only dependency used by the data actions. It is set once in the constructor and,
        /// being readonly, is never reassigned.
        /// </summary>
        private readonly IEditorRotasConsultaServicoDados _servico;

        /// <summary>
        /// There is no parameterless constructor, so the controller can only be built by a resolver
        /// that supplies IEditorRotasConsultaServicoDados. The value is not checked for null here.
        /// </summary>
        public ConsultaController(IEditorRotasConsultaServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// Calls no service, so a "Pong" reply shows only that routing and controller creation
        /// worked, not that the data queries succeed.
        /// </summary>
        [HttpGet]
        [ActionName("Ping")]
        public string Ping()
        {
            return "Pong";
        }

        [HttpGet]
        [ActionName("CarregarDadosVeiculo")]
        public Veiculo CarregarDadosVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarDadosVeiculo(codigoVeiculo);
        }

        /// <summary>
        /// Here the flag's query-string name is temp, as in CarregarPacmans. Most other route
        /// actions expect rotaTemp or rotasTemp instead.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarInconformidades")]
        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp)
        {
            return _servico.CarregarInconformidades(codigoRota, temp);
        }

        [HttpGet]
        [ActionName("CarregarFormaSetor")]
        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp)
        {
            return _servico.CarregarFormaSetor(codigoSetor,codigoRota,rotaTemp);
        }

        /// <summary>
        /// Looks the sector up by its text description rather than its code. The description and
        /// codigoEmpresa are forwarded exactly as received.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarFormaSetorPorDescricao")]
        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool rotaTemp, int codigoEmpresa)
        {
            return _servico.CarregarFormaSetorPorDescricao(descricaoSetor,codigoRota,rotaTemp,codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarSetoresUsuario")]
        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresUsuario(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarPacmans")]
        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp)
        {
            return _servico.CarregarPacmans(codigoRota, temp);
        }

        [HttpGet]
        [ActionName("CarregarRota")]
        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp)
        {
            return _servico.CarregarRota(codigoRota, rotaTemp);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracoes")]
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarRotasSetor")]
        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor)
        {
            return _servico.CarregarRotasSetor(codigoSetor);
        }

        /// <summary>
        /// This action and the next two have no ActionName attribute, so their action names are the
        /// method names. data is parsed into a DateTime by Web API's model binding.
        /// </summary>
        [HttpGet]
        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            return _servico.CarregarVeiculosSetor(codigoSetor, data);
        }

        [HttpGet]
        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa)
        {
            return _servico.CarregarTodosVeiculos(codigoEmpresa);
        }

        /// <summary>
        /// dtInicio and dtFim are both required and are forwarded unchecked, in the order received.
        /// </summary>
        [HttpGet]
        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            return _servico.CarregarHistorico(codigoVeiculo, dtInicio, dtFim);
        }

        [HttpGet]
        [ActionName("CarregarInformacaoRotaPorCodigoRota")]
        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp)
        {
            return _servico.CarregarInformacaoRotaPorCodigoRota(codigoRota, rotaTemp);
        }

        [HttpGet]
        [ActionName("CarregarSetores")]
        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario)
        {
            return _servico.CarregarSetores(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarNovaRota")]
        public GridEditorRotas CarregarNovaRota(int codigoRota)
        {
            return _servico.CarregarNovaRota(codigoRota);
        }

        [HttpGet]
        [ActionName("CarregarSetoresRealizados")]
        public SetorRealizado CarregarSetoresRealizados(int codigoSetor)
        {
            return _servico.CarregarSetoresRealizados(codigoSetor);
        }

        /// <summary>
        /// It takes no parameters, so a request needs no query string to match this action.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarRotasTrechosInstrucoes")]
        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes()
        {
            return _servico.CarregarRotasTrechosInstrucoes();
        }

        [HttpGet]
        [ActionName("CarregarSetorRotaHorarioTemp")]
        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            return _servico.CarregarSetorRotaHorarioTemp(codigoRota);
        }

        [HttpGet]
        [ActionName("CarregarAgendaSetor")]
        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp)
        {
            return _servico.CarregarAgendaSetor(codigoSetor,codigoRota,rotasTemp);
        }

        /// <summary>
        /// FilterItens is a complex type, so Web API reads it from the request body. The grid rows
        /// come back wrapped in ResultGrid.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarSetoresUsuarioFiltrada")]
        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(FilterItens filtro)
        {
            return _servico.CarregarSetoresUsuarioFiltrada(filtro);
        }

        /// <summary>
        /// The service's boolean is returned directly, so the client receives a bare true or false.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarPermissaoUsuarioSetor")]
        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor)
        {
            return _servico.CarregarPermissaoUsuarioSetor(codigoUsuario,codigoSetor);
        }

        /// <summary>
        /// EtapaFilterAttribute calls a method of the same name on IEditorRotasConsultaServico,
        /// using the logged-in user's code. This endpoint instead forwards whatever codigoUsuario
        /// the caller sends.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarItemGridEditorRotas")]
        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp)
        {
            return _servico.CarregarItemGridEditorRotas(codigoUsuario,codigoRota,rotasTemp);
        }

        [HttpGet]
        [ActionName("CarregarAgendaRota")]
        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            return _servico.CarregarAgendaRota(codigoRota, rotasTemp);
        }
    }
}
