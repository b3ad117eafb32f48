/*
 * Implements the command data contract by handing each RevGeoComando straight to the command bus
 * and returning the bus's response; the query service passed in is stored, but no method here
 * reads it.
 */
using Contexto.Comum.DB;
using Dominio.Comum.Comandos;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Comum.Servicos.Dados
{
    public class ComumComandoServicoDadosBD : IComumComandoServicoDados
    {
        #region Atributos

        private IConsultaEntidadesDominioServico<ContextoComum> servicoBD;
        private IBarramentoComando barramentoComando;

        #endregion Atributos

        #region Construcao

        public ComumComandoServicoDadosBD(IConsultaEntidadesDominioServico<ContextoComum> servicoBD,
           IBarramentoComando barramentoComando)
        {
            this.servicoBD = servicoBD;
            this.barramentoComando = barramentoComando;
        }

        #endregion Construcao

        public IRespostaComando SalvarGeoCode(RevGeoComando revgeo)
        {
            // There is no exception handling at this level, so failures from the bus propagate to
            // the caller, such as the wrapping data service that logs them.
            return (barramentoComando.EnviarComandoGenerico(revgeo));
        }
    }
}
