/*
 * Serves read-only HTTP GET queries for panels, devices, lines, terminals, installer locations,
 * panel configuration sections and stored images, passing each query-string value unchanged to the
 * injected consultation service and returning its result as the response body. Several action
 * names are shared by two overloads, a paged one taking take, skip, typeOrder and asc and a short
 * one taking only the filter keys, and Web API's action selection chooses between them by the
 * parameters the request carries. No action validates, caches or transforms anything, so paging,
 * ordering and not-found behaviour all come from the service.
 */
using Dominio.Terminais.Contratos.Dados;
using System.Collections.Generic;
using System.Web.Http;
using Dominio.Terminais.ObjetoValor;
using Contexto.Terminais.Entidades;

namespace Area.Terminais.Controllers.Api
{
    public class ConsultaController : ApiController
    {
        private readonly ITerminaisConsultaServicoDados _servico;

        /// <summary>
        /// Like the command controller, this needs a dependency resolver to supply the service,
        /// since there is no parameterless constructor.
        /// </summary>
        public ConsultaController(ITerminaisConsultaServicoDados servico)
        {
            this._servico = servico;
        }

        /// <summary>
        /// Web API prefers the overload whose parameters the query string satisfies most fully: a
        /// request with codigoEmpresa, take, skip, typeOrder and asc binds here, while one with
        /// only codigoEmpresa falls to the overload below. The values are passed as given, so
        /// ordering by typeOrder and the meaning of asc are decided by the service.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarPaineis")]
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
         return _servico.CarregarPaineis(codigoEmpresa, take, skip, typeOrder, asc);
        }

        /// <summary>
        /// Unpaged form; adding take, skip, typeOrder and asc to the query string moves the request
        /// to the paged overload above.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarPaineis")]
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codigoEmpresa)
        {
            return _servico.CarregarPaineis(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTemplates")]
        public IEnumerable<Template> CarregarTemplates(int codigoEmpresa)
        {
            return _servico.CarregarTemplates(codigoEmpresa);
        }


        /// <summary>
        /// Same overload pairing as CarregarPaineis, but both forms return a single DispositivoGrid
        /// object instead of a sequence.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarDispositivos")]
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarDispositivos(codigoEmpresa, take, skip, typeOrder, asc);
        }

        [HttpGet]
        [ActionName("CarregarDispositivos")]
        public DispositivoGrid CarregarDispositivos(int codigoEmpresa)
        {
            return _servico.CarregarDispositivos(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTodosDispositivos")]
        public IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa)
        {
            return _servico.CarregarTodosDispositivos(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarLinhasPainel")]
        public IEnumerable<PainelLinha> CarregarLinhasPainel(int codigoPainel)
        {
            return _servico.CarregarLinhasPainel(codigoPainel);
        }

        /// <summary>
        /// The element type is written in full because inside namespace Area.Terminais the bare
        /// name Terminais resolves to that namespace rather than to the value type.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarTerminais")]
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa)
        {
            return _servico.CarregarTerminais(codigoEmpresa);
        }


        /// <summary>
        /// terminal is bound from the query string as text and handed over without trimming or
        /// checks.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarLinhasTerminais")]
        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal)
        {
            return _servico.CarregarLinhasTerminais(codigoEmpresa, terminal);
        }

        [HttpGet]
        [ActionName("CarregarDispositivoPorCodigo")]
        public DispositivoEdicao CarregarDispositivoPorCodigo(int codigoDispositivo)
        {
            return _servico.CarregarDispositivoPorCodigo(codigoDispositivo);
        }


        [HttpGet]
        [ActionName("CarregarPainelPorCodigo")]
        public PainelAdministrativo CarregarPainelPorCodigo(int codigoPainel)
        {
            return _servico.CarregarPainelPorCodigo(codigoPainel);
        }

        /// <summary>
        /// Returns a bare int as the response body; it takes only codigoEmpresa, with no paging
        /// arguments.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarTotalPaineis")]
        public int CarregarTotalPaineis(int codigoEmpresa)
        {
            return _servico.CarregarTotalPaineis(codigoEmpresa);
        }

        /// <summary>
        /// Third paged/unpaged pair: this six-parameter form needs both codigoEmpresa and
        /// codigoLocal plus the four paging values, and the two-parameter overload below serves
        /// requests without them.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarDispositivosInstalador")]
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal, take, skip, typeOrder, asc);
        }

        [HttpGet]
        [ActionName("CarregarDispositivosInstalador")]
        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal);
        }

        /// <summary>
        /// Takes the same two filter keys as the unpaged installer query, with no paging arguments.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarTotalDispositivosInstalador")]
        public int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            return _servico.CarregarTotalDispositivosInstalador(codigoEmpresa, codigoLocal);
        }

        [HttpGet]
        [ActionName("CarregarLocaisInstalador")]
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa)
        {
            return _servico.CarregarLocaisInstalador(codigoEmpresa);
        }

        /// <summary>
        /// Each CarregarConfiguracao*PorCodigoPainel action returns one PainelFinal value type for
        /// the given panel code; only the plataforma variant below returns a sequence.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarConfiguracaoColunasPorCodigoPainel")]
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoColunasPorCodigoPainel(codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoEmpresaPorCodigoPainel")]
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoEmpresaPorCodigoPainel(codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoVisualizacaoPorCodigoPainel")]
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoPlataformaPorCodigoPainel")]
        public IEnumerable<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoPlataformaPorCodigoPainel(codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoRodaPePorCodigoPainel")]
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoLayoutPorCodigoPainel")]
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoLayoutPorCodigoPainel(codigoPainel);
        }

        /// <summary>
        /// The only action here with no parameters, so it takes no company or panel filter from the
        /// request.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarPlataformas")]
        public List<LinhaPlataforma> CarregarPlataformas()
        {
            return _servico.CarregarPlataformas();
        }

        [HttpGet]
        [ActionName("ConsultaConfiguracoesPainel")]
        public PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel)
        {
            return _servico.ConsultaConfiguracoesPainel(codigoPainel);
        }

        /// <summary>
        /// The image actions return raw bytes; with the default JSON formatter a byte array is
        /// written to the response as a base64 string, and a null result becomes JSON null.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarImagemEmpresaConfig")]
        public byte[] CarregarImagemEmpresaConfig(int codigoPainel)
        {
            return _servico.CarregarImagemEmpresaConfig(codigoPainel);
        }


        [HttpGet]
        [ActionName("CarregarImagemTipoVeiculoPainel")]
        public byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel)
        {
            return _servico.CarregarImagemTipoVeiculoPainel(codigoTipoVeiculo, codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarImagemTipoVeiculo")]
        public byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            return _servico.CarregarImagemTipoVeiculo(codigoTipoVeiculo, codigoEmpresa);
        }

        /// <summary>
        /// img is passed through unchanged together with codigoPainel; how it is interpreted is up
        /// to the service.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarImagemRodaPe")]
        public byte[] CarregarImagemRodaPe(int img, int codigoPainel)
        {
            return _servico.CarregarImagemRodaPe(img, codigoPainel);
        }

        [HttpGet]
        [ActionName("CarregarIdentificadorPainelPorCodigoPainel")]
        public string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarIdentificadorPainelPorCodigoPainel(codigoPainel);
        }

        /// <summary>
        /// Returns the same fully qualified Terminais type as CarregarTerminais, for the same
        /// name-resolution reason.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarConfiguracoes")]
        public IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }
    }

    
}
