/*
 * Each action takes its arguments from the query string or body, calls the injected motorista data
 * service once and returns what it gets. Only two actions change the result's shape: the OData
 * configurations list becomes an IQueryable, and the filtered convocations are turned into JSON
 * text before Web API formats the response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Contexto.Motoristas.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura;

namespace Area.QuadroConvocacoes.Controllers.Api
{
    /// <summary>
    /// Consultas do quadro de convocações no servidor de dados (QuadroConvocacoes/Consulta/*, chamadas
    /// por MotoristaConsultaServico): cada ação repassa ao serviço de dados de motoristas.
    /// </summary>
    public class ConsultaController : ApiController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action, none of which adds caching or
        /// checks of its own.
        /// </summary>
        private readonly IMotoristaConsultaServidoDados _servico;

        /// <summary>
        /// The dependency resolver builds the controller, so IMotoristaConsultaServidoDados must be
        /// registered there.
        /// </summary>
        public ConsultaController(IMotoristaConsultaServidoDados servico)
        {
            _servico = servico;
        }

        [HttpGet]
        [ActionName("CarregarConvocacoes")]
        public IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigousuario)
        {
            // Both codes are plain int parameters without defaults, so a request missing either
            // one will not select this action.
            return _servico.CarregarConvocacoes(codigoEmpresa, codigousuario);
        }

        [HttpGet]
        [ActionName("CarregarTiposAlarmesMotorista")]
        public IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa)
        {
            return _servico.CarregarTiposAlarmesMotorista(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoConvocacao")]
        public ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracaoConvocacao(codigoEmpresa);
        }

        [HttpGet, EnableQuery]
        [ActionName("CarregarConfiguracoesConvocacao")]
        public IQueryable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(ODataQueryOptions queryOptions)
        {
            // The service receives the raw OData options, and EnableQuery applies the same options
            // again to what is returned.
            var consulta = _servico.CarregarConfiguracoesConvocacao(queryOptions);
            // If the service returns null, the null-conditional passes null on instead of
            // throwing.
            return consulta?.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarConvocacao")]
        public ConvocacaoMotoristaOV CarregarConvocacao(int codigoConvocacao, int codigoEmpresa)
        {
            return _servico.CarregarConvocacao(codigoConvocacao, codigoEmpresa);
        }

        /// <summary>
        /// O cliente posta o filtro e lê a resposta como texto JSON.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarConvocacoesFiltro")]
        public string CarregarConvocacoesFiltro(FiltroConvocacao filtro)
        {
            // The filter arrives in the POST body, and ToJson turns the service result into text
            // here, which is why the declared return type is string.
            return _servico.CarregarConvocacoesFiltro(filtro).ToJson();
        }

        [HttpGet]
        [ActionName("CarregarAlarmesConvocacao")]
        public IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao)
        {
            return _servico.CarregarAlarmesConvocacao(codigoConvocacao);
        }

        [HttpGet]
        [ActionName("CarregarAnexosConvocacao")]
        public IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao)
        {
            return _servico.CarregarAnexosConvocacao(codigoConvocacao);
        }
    }
}
