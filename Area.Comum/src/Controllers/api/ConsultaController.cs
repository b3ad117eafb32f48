/*
 * Exposes query actions over HTTP and forwards every call unchanged to one of two injected
 * services: alarm data goes to the alarm query service, and everything else goes to the common
 * query service. The common queries cover geocoding, routes, permissions, logos, drivers, periods,
 * vehicles and map settings. The controller keeps no state of its own beyond these two references.
 * Apart from one list conversion, each action returns exactly what its service produced.
 */
using Contexto.Comum.Entidades;
using Dominio.Comum.Alarmes.Contrato.Dados;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Util;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace Area.Comum.Controllers.api
{
    public class ConsultaController : ApiController
    {
        /// <summary>
        /// Used only by the two alarm actions, CarregarDescricaoAlarmeEvento and
        /// CarregarVeiculosAlarmesResumoCache.
        /// </summary>
        private readonly IAlarmesConsultaServicoDados _servico;
        /// <summary>
        /// Assigned only in the constructor, so in practice it stays fixed for the controller's
        /// lifetime even though it is not readonly.
        /// </summary>
        private IComumConsultaServicoDados _servicoComum;

        /// <summary>
        /// Both services come from whatever dependency resolver the application configures. Neither
        /// is null-checked, so a missing service surfaces only when an action that uses it runs.
        /// </summary>
        public ConsultaController(IAlarmesConsultaServicoDados servico, IComumConsultaServicoDados servicoComum)
        {
            _servico = servico;
            _servicoComum = servicoComum;
        }

        [HttpGet]
        [ActionName("ConsultaRevGeo")]
        public Endereco ConsultaRevGeo(double lat, double lng)
        {
            return _servicoComum.ConsultaRevGeo(lat, lng);
        }

        [HttpGet]
        [ActionName("ConsultaGeocode")]
        public Endereco ConsultaGeocode(string endereco)
        {
            return _servicoComum.ConsultaGeocode(endereco);
        }

        [HttpGet]
        [ActionName("BuscarCidade")]
        public Endereco BuscarCidade(string cidade)
        {
            return _servicoComum.BuscarCidade(cidade);
        }

        [HttpGet]
        [ActionName("ConsultaLocalidade")]
        public List<Endereco> ConsultaLocalidade(string endereco)
        {
            return _servicoComum.ConsultaLocalidade(endereco);
        }

        [HttpPost]
        [ActionName("BuscarRota")]
        public object BuscarRota(List<Posicao> pontos)
        {
            return _servicoComum.BuscarRota(pontos);
        }

        [HttpGet]
        [ActionName("CarregarDescricaoAlarmeEvento")]
        public Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            return _servico.CarregarDescricaoAlarmeEvento();
        }

        /// <summary>
        /// Clients call this by its ActionName, which ends in "Cache", although the service method
        /// it calls has no such suffix.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesResumoCache")]
        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumoCache()
        {
            return _servico.CarregarVeiculosAlarmesResumo();
        }

        [HttpGet]
        [ActionName("CarregarPermissoesPorTipoUsuario")]
        public List<Perfil> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            // ToList runs any deferred query from the service inside the action rather than during
            // serialization.
            return _servicoComum.CarregaPermissoesPorTipoUsuario(codigoTipoUsuario).ToList();
        }

        [HttpGet]
        [ActionName("CarregarLogotipoPorEmpresa")]
        public LogotipoEmpresa CarregarLogotipoPorEmpresa(int codigoEmpresa)
        {
            return _servicoComum.CarregarLogotipoPorEmpresa(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarMotoristas")]
        public IEnumerable<MotoristaCache> CarregarMotoristas(int codigoEmpresa)
        {
            return _servicoComum.CarregarMotoristas(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarPeriodos")]
        public IEnumerable<PeriodosCache> CarregarPeriodos(int codigoEmpresa)
        {
            return _servicoComum.CarregarPeriodos(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosPorOperacao")]
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            return _servicoComum.CarregarVeiculosPorOperacao(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarMotoristaPorMatricula")]
        public MotoristaTabVert CarregarMotoristaPorMatricula(int codigoEmpresa, string matricula)
        {
            return _servicoComum.CarregarMotoristaPorMatricula(codigoEmpresa, matricula);
        }

        [HttpGet]
        [ActionName("GetNivelAcesso")]
        public int GetNivelAcesso(int codigoUsuario)
        {
            return _servicoComum.GetNivelAcesso(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarEmpresaMapa")]
        public EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa)
        {
            return _servicoComum.CarregarEmpresaMapa(codigoEmpresa);
        }
    }
}
