/*
 * Exposes the command-side data service for the shared domain. Its constructor builds an inner
 * database-backed implementation, and each geocode save is forwarded to that inner object. Any
 * exception from the inner call is logged and turned into a null response.
 */
using Contexto.Comum.DB;
using Dominio.Comum.Comandos;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;

namespace Dominio.Comum.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class ComumComandoServicoDados : IComumComandoServicoDados
    {
        private readonly IComumComandoServicoDados _servico;

        #region Construcao

        public ComumComandoServicoDados(IConsultaEntidadesDominioServico<ContextoComum> servicoBD,
            IBarramentoComando barramentoComando)
        {
            _servico = new ComumComandoServicoDadosBD(servicoBD, barramentoComando);
        }

        #endregion Construcao

        public IRespostaComando SalvarGeoCode(RevGeoComando revgeo)
        {
            try
            {
                // Callers must be ready for null here. Null means the inner service threw; it does
                // not mean the command produced no response.
                return _servico.SalvarGeoCode(revgeo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }
}
