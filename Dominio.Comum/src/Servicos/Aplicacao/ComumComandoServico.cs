using Dominio.Comum.Comandos;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.Comum.Servicos.Aplicacao
{
    /// <summary>
    /// Hands the shared write commands on to the data service.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public class ComumComandoServico : IComumComandoServico
    {
        private readonly IComumComandoServicoDados _servicoDados;

        public ComumComandoServico(IComumComandoServicoDados servicoDados)
        {
            _servicoDados = servicoDados;
        }

        /// <summary>
        /// The command is passed through unchanged, and the data service's response is returned as
        /// is.
        /// </summary>
        public IRespostaComando SalvarGeoCode(RevGeoComando revgeo)
        {
            return _servicoDados.SalvarGeoCode(revgeo);
        }
    }
}
