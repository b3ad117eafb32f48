/*
 * Sends shape commands (save, import, update, delete, activate) through the injected command bus
 * and returns the bus's RespostaComando. All five methods wrap the send in the same try/catch: an
 * exception is logged and turned into a RespostaComando with Sucesso false and MensagemErro set to
 * the exception message, so callers get a response object rather than the exception. The bus is
 * the only state and is disposed together with this service.
 */
#region using's

using Dominio.CadastroFormas.Contratos.Dados;
using Dominio.CadastroFormas.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using System;

#endregion

namespace Dominio.CadastroFormas.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class CadastroFormasComandoServicoDados : ICadastroFormasComandoServicoDados
    {
        /// <summary>
        /// Command bus received in the constructor; every method sends through it. Dispose releases
        /// it, so the bus should not be used elsewhere after this service is disposed.
        /// </summary>
        private IBarramentoComando _barramentoComando = null;


        public CadastroFormasComandoServicoDados(IBarramentoComando barramentoComando)
        {
            _barramentoComando = barramentoComando;
        }

        public void Dispose()
        {
            _barramentoComando.Dispose();
        }

        /// <summary>
        /// The generic argument fixes the command type the bus sends. On failure the caller sees
        /// only ex.Message, while the full exception, stack included, goes to the log.
        /// </summary>
        public InfraEstrutura.RespostaComando SalvarForma(SalvarFormaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<SalvarFormaComando>(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }

        }

        /// <summary>
        /// Same pattern as SalvarForma, with ImportarFormaComando as the sent type.
        /// </summary>
        public InfraEstrutura.RespostaComando ImportarForma(ImportarFormaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<ImportarFormaComando>(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public InfraEstrutura.RespostaComando AtualizarForma(AtualizarFormaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<AtualizarFormaComando>(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public InfraEstrutura.RespostaComando ExcluirForma(ExcluirFormaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<ExcluirFormaComando>(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }


        public InfraEstrutura.RespostaComando AtivarForma(AtivarFormaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<AtivarFormaComando>(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new InfraEstrutura.RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }
    }
}
