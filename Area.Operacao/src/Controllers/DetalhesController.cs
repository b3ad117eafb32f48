/*
 * Part of an MVC controller that holds injected query, command and cache services, exposes a
 * configured alarm distance factor, and registers an AutoMapper map from vehicle alarm entities to
 * the common alarm value object.
 */
using System.Configuration;
using System.Web.Mvc;
using Dominio.Comum.Excecoes.Handlers;
using Dominio.Operacao.Classes.Dominio.Utilitario.Analistas.RoteirizacaoIntegrada;
using Dominio.Operacao.Classes.Dominio.Utilitario.Analistas.RoteirizacaoIntegrada.UtilxRoute;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ContratosUtilxRoute;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ModeloBuilder;
using Dominio.Operacao.ObjetosDeValor;
using Dominio.Operacao.ObjetosDeValor.DalnoLia;
using Dominio.Operacao.ObjetosDeValor.UtilxRoute;
using Dominio.Operacao.ObjetosDeValor.Utilitario;

namespace Area.Operacao.Controllers
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    [System.Web.Mvc.Authorize]
    [System.Web.Mvc.HandleError]
    public partial class DetalhesController : Controller
    {
        readonly IOperacaoConsultaServico _servicoConsulta;
        private readonly IOperacaoComandoServico _servicoComando;
        private readonly IOperacaoCache _servicoTempoRealCache;
        /// <summary>
        /// Reads the setting on every access, so config changes apply without a new instance; "3"
        /// yields 3, while a missing or non-integer value such as "abc" leaves TryParse writing 0,
        /// which is then replaced by 1.
        /// </summary>
        private int Fator
        {
            get
            {
                var valorConfigurado = ConfigurationManager.AppSettings["FatorDistanciaAlarme"];
                if (!int.TryParse(valorConfigurado, out _fator)) _fator = 1;
                return _fator;
            }
        }
        /// <summary>
        /// Holds only the last value read by Fator; its initial 1 is overwritten on each read.
        /// </summary>
        private int _fator = 1;

        public DetalhesController(IOperacaoConsultaServico servicoConsulta, IOperacaoComandoServico servicoComando, IOperacaoCache servicoTempoRealCache)
        {
            this._servicoConsulta = servicoConsulta;
            _servicoComando = servicoComando;
            this._servicoTempoRealCache = servicoTempoRealCache;
            // Runs on each controller construction, registering the map in AutoMapper's static
            // configuration.
            AutoMapper.Mapper.CreateMap<Contexto.Operacao.Entidades.VeiculoAlarme, Dominio.Operacao.ObjetoValor.AlarmeComum>();
        }
    }
}
