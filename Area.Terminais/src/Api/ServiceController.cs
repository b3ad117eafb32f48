/*
 * Exposes a second GET-only query surface backed by a separate terminal-query service contract,
 * covering line descriptions, terminal identifiers, active panels, vehicle lookups, platform
 * distance and inactive FCV records. Every action forwards its arguments as received, except
 * CarregarIdentificadorTerminalLista, which first turns a semicolon-separated string of codes into
 * a list of integers. The controller holds only the injected service reference and shares no other
 * state between actions.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Collections.Generic;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.Contratos.Dados;      
namespace Area.Terminais.Controllers.Api
{
    public class ServiceController : ApiController
    {

        private readonly ITerminaisConsultaServicoTerminais _servico;

        /// <summary>
        /// Injected through the constructor, so a dependency resolver must be able to supply the
        /// terminal-query service.
        /// </summary>
        public ServiceController(ITerminaisConsultaServicoTerminais servico)
        {
            this._servico = servico;
        }

        [HttpGet]
        [ActionName("CarregarDescricaoLinha")]
        public LinhaModelTerminais CarregarDescricaoLinha(String identificadorLinha) {                 
            return _servico.CarregarDescricaoLinha(identificadorLinha);
        }

        [HttpGet]
        [ActionName("CarregarDescricaoLinhaPorEmpresa")]
        public LinhaModelTerminais CarregarDescricaoLinhaPorEmpresa(String identificadorLinha, int codigoEmpresa)
        {
            return _servico.CarregarDescricaoLinhaPorEmpresa(identificadorLinha, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTerminal")]
        public String CarregarTerminal(String codigo)
        {            
            return _servico.CarregarTerminal(codigo);
        }

        [HttpGet]
        [ActionName("CarregarPaineisAtivos")]
        public List<PainelAtivo> CarregarPaineisAtivos()
        {
            return _servico.CarregarPaineisAtivos();
        }

        [HttpGet]
        [ActionName("CarregarVeiculo")]
        public VeiculoCadeirante CarregarVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarVeiculo(codigoVeiculo);
        }

        [HttpGet]
        [ActionName("CarregarVeiculoFcv")]
        public VeiculoCadeirante CarregarVeiculoFcv(int codigoFCV)
        {
            return _servico.CarregarVeiculoFcv(codigoFCV);
        }

        [HttpGet]
        [ActionName("CarregarIdentificadorTerminal")]
        public string CarregarIdentificadorTerminal(int codigoGrupoEntidade)
        {
            return _servico.CarregarIdentificadorTerminal(codigoGrupoEntidade);
        }

        [HttpGet]
        [ActionName("CarregarIdentificadorTerminalLista")]
        public List<Dominio.Terminais.ObjetoValor.Terminais> CarregarIdentificadorTerminalLista(string codigoGrupoEntidade)
        {
            // Splits on ';' and converts each piece: "3;7;12" becomes 3, 7, 12. Convert.ToInt32
            // throws FormatException on an empty piece, so an empty string or a trailing ';'
            // fails, and a missing parameter gives null and a NullReferenceException from Split.
            var cods = codigoGrupoEntidade.Split(';').Select(x =>Convert.ToInt32(x));
  
            // Select is lazy, so the conversions and any FormatException actually happen here in
            // ToList, before the service is called.
            return _servico.CarregarIdentificadorTerminalLista(cods.ToList());
        }

        [HttpGet]
        [ActionName("CarregarPlataformaDistancia")]
        public PlataformaDistanciaTerminal CarregarPlataformaDistancia(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha)
        {
            return _servico.CarregarPlataformaDistancia(cdGrupoEnlaceAtual, cdGrupoProximoEnlace, codigoLinha);
        }

        [HttpGet]
        [ActionName("CarregarFcvInativasTerminais")]
        public IEnumerable<Dominio.Terminais.ObjetoValor.PainelFinal.FcvInativa> CarregarFcvInativasTerminais(int tempoLimite)
        {
            // tempoLimite is forwarded unchanged; its unit and threshold meaning are decided by
            // the service.
            return _servico.CarregarFcvInativasTerminais(tempoLimite);
        }
    }
}
