/*
 * Web API GET actions for the shape-registration area, each forwarding to
 * ICadastroFormasConsultaServicoDados. Actions that take ODataQueryOptions pass them to the
 * service and return the result through AsQueryable, so that [EnableQuery] can apply the request's
 * options. The others receive query-string text and convert it to int or bool before the call, so
 * malformed text makes Convert throw a FormatException before the service is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Contexto.CadastroFormas.Entidades;
using Dominio.CadastroFormas.Contratos.Dados;
using Dominio.CadastroFormas.ObjetoValor;

namespace Area.CadastroFormas.Controllers.Api
{
    public class ConsultaController : ApiController
    {
        private readonly ICadastroFormasConsultaServicoDados _servico;

        public ConsultaController(ICadastroFormasConsultaServicoDados servico)
        {
            _servico = servico;
        }

        [HttpGet]
        [ActionName("CarregarTiposEntidades")]
        [EnableQuery]
        public IQueryable<TabelasVerticaisEntidades> CarregarTiposEntidades(ODataQueryOptions queryOptions)
        {
            var tiposEntidades = _servico.CarregarTiposEntidades(queryOptions);

            return tiposEntidades.AsQueryable();
        }

        [HttpGet]
        [ActionName("ConsultarFormasFiltro")]
        public IEnumerable<FormaOV> ConsultarFormasFiltro(int codigoEmpresa, string descricao, string entidade, string referenciaDefinida, string formaDefinida)
        {
            // Convert.ToBoolean accepts "true"/"false" in any letter case and maps null to false;
            // Convert.ToInt32 maps null to 0. The last service argument is always passed as null.
            var bolReferenciaDefinida = Convert.ToBoolean(referenciaDefinida);
            var bolFormaDefinida = Convert.ToBoolean(formaDefinida);
            var codigoEntidade = Convert.ToInt32(entidade);

            return _servico.ConsultarFormasFiltro(codigoEmpresa, descricao, codigoEntidade, bolReferenciaDefinida, bolFormaDefinida, null);
        }

        [HttpGet]
        [ActionName("CarregarFormas")]
        public IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa)
        {
            return _servico.CarregarFormas(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("ConsultarFormas")]
        [EnableQuery]
        public IQueryable<Forma> ConsultarFormas(ODataQueryOptions queryOptions)
        {
            var forma = _servico.ConsultarFormas(queryOptions);


            return forma.AsQueryable();
        }

        [HttpGet]
        [ActionName("ConsultarEntidadesPorTipo")]
        public IEnumerable<EntidadeOV> ConsultarEntidadesPorTipo(string descricao, string codigoTipoEntidade)
        {
            // A null or empty codigoTipoEntidade becomes 0: "" → 0, "7" → 7, and non-numeric text
            // such as "x" throws FormatException.
            return _servico.ConsultarEntidadesPorTipo(descricao, codigoTipoEntidade != null && codigoTipoEntidade != ""
                ? Convert.ToInt32(codigoTipoEntidade)
                : 0);
        }

        [HttpGet]
        [ActionName("CarregarFormasCodigo")]
        public FormaOV CarregarFormasCodigo(int codigoEmpresa, string codigo)
        {
            // The code arrives as text: null becomes 0 and non-numeric text throws.
            var codigoForma = Convert.ToInt32(codigo);
            return _servico.CarregarFormasCodigo(codigoEmpresa, codigoForma);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosPorUsuario")]
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            return _servico.CarregarVeiculosPorUsuario(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricos")]
        [EnableQuery]
        public IQueryable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            var rastreamentosHistoricos = _servico.CarregarRastreamentosHistoricos(queryOptions);

            return rastreamentosHistoricos.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarOperacoes")]
        public IEnumerable<Operacoes> CarregarOperacoes(string codigosOperacoes)
        {
            // A null or empty list returns null, not an empty sequence. Otherwise "3,5" becomes
            // [3, 5]; "3, 5" also works because Convert.ToInt32 trims spaces, but "3,,5" throws
            // FormatException on the empty item.
            if(!string.IsNullOrEmpty(codigosOperacoes))
            {
                var codigos = codigosOperacoes.Split(',').Select(x => Convert.ToInt32(x)).ToList();

                return _servico.CarregarOperacoes(codigos);
            }

            return null;
        }
    }
}
