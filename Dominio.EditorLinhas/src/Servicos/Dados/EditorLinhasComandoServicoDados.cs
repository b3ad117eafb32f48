/*
 * Exposes line-editing commands (screenshot update, save, clone, update, activate, delete,
 * identifier/description check) by handing each one to an events-layer service, which in turn
 * wraps a database-layer service; the constructor builds both. Each public method catches any
 * exception, logs it, and returns a failure value instead of rethrowing. That value differs by
 * method: false, null, -2, or a RespostaComando with Sucesso false and the exception message.
 * Dispose releases the database layer and clears the cache reference.
 */
using Contexto.EditorLinhas.DB;
using Dominio.EditorLinhas.Comandos;
using Dominio.EditorLinhas.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;


namespace Dominio.EditorLinhas.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class EditorLinhasComandoServicoDados : IEditorLinhasComandoServicoDados, IDisposable
    {
        private ICache                                  _cache;
        /// <summary>
        /// Every command method calls this events layer, never _servicoBD directly.
        /// </summary>
        private IEditorLinhasComandoServicoDados        _servicoEventos;
        private IEditorLinhasComandoServicoDados        _servicoBD;
        private IConsultaEntidadesDominioServico<ContextoEditorLinhas> _servicoConsulta; 



        public EditorLinhasComandoServicoDados(IContextoComandoDominio<ContextoEditorLinhas> servicoBD, ICache cache, IConsultaEntidadesDominioServico<ContextoEditorLinhas> servicoConsulta, IRepositoryDapper repositoryDapper)
        {
            _servicoConsulta =  servicoConsulta;
            _servicoBD = new EditorLinhasComandoServicoDadosBD(servicoBD, servicoConsulta, repositoryDapper);
            _cache = cache;
            _servicoEventos = new EditorLinhasComandoServicoDadosEventos(_servicoBD);
        }

        public Boolean AtualizaScreenshotLinha(AtualizaScreenshotLinhaComando comando)
        {
            try
            {
                return _servicoEventos.AtualizaScreenshotLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any exception becomes false, so callers see it the same as an ordinary
                // unsuccessful update.
                return false;
            }
        }

        public RespostaComando SalvarLinha(SalvarLinhaComando comando)
        {
            try
            {
                return _servicoEventos.SalvarLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Failure yields null here, unlike AtivarLinha and ExcluirLinha, so callers of
                // SalvarLinha must check for null before reading the response.
                return null;
            }
        }

        public int ClonarLinha(ClonarLinhaComando comando)
        {
            try
            {
                return _servicoEventos.ClonarLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // -2 is the value returned on an exception; callers comparing the result must
                // treat it as the failure case.
                return -2;
            }
        }

        public RespostaComando AtualizarLinha(AtualizarLinhaComando comando)
        {
            try
            {
                return _servicoEventos.AtualizarLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public RespostaComando AtivarLinha(AtivarLinhaComando comando)
        {
            try
            {
                return _servicoEventos.AtivarLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The exception's message is copied into MensagemErro, so the caller gets the
                // error text without the exception itself.
                return new RespostaComando
                        {
                            Sucesso = false,
                            MensagemErro = ex.Message
                        };
            }
        }

        public RespostaComando ExcluirLinha(ExcluirLinhaComando comando)
        {
            try
            {
                return _servicoEventos.ExcluirLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }
        }
        public RespostaComando VerificarIdentificadorDescricaoLinha(VerificacaoLinhaComando comando)
        {
            try
            {
                return _servicoEventos.VerificarIdentificadorDescricaoLinha(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }
        }

        public void Dispose()
        {
            // The events layer wraps this same instance, so disposing the database layer covers
            // the object both fields depend on.
            _servicoBD.Dispose();
            _cache = null;
        }
    }
}
