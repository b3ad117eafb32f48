/*
 * Cancels a demand rather than removing it: it loads the demand, sets its status to Cancelada and,
 * when a fiscal is assigned, queues a FiscolAppLastModified record of type ExclusaoDemanda and
 * sends a push message to that fiscal's app. Two repositories are built over the one injected
 * context, so the demand update and the change record go through the same context. Any exception
 * is logged and turned into an unsuccessful RespostaComando instead of being thrown. Unlike the
 * handlers derived from ManipuladorComandoGenerico, this class implements IManipuladorComando
 * directly and disposes the context itself.
 */
using System;
using System.Data.Entity.Validation;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Repositorio;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.Eventos;
using Dominio.DemandaTarefa.ObjetoValor.Rest.GCM;
using Dominio.DemandaTarefa.Replicacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Servico.SignalR.Conexoes;
using InfraEstrutura.Geral.Servico.SignalR.Eventos;
using InfraEstrutura.MetodosExtencao;
using InfraEstrutura.Models.Seguranca;
using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Responsável por manipular o comando para excluir (cancelar) a demanda
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class ExcluirDemandaManipulacaoComando : IManipuladorComando<ExcluirDemandaComando>, IDisposable
    {
        #region [Propriedades]

        /// <summary>
        /// Context injected by the constructor; every repository created in Executar wraps it, and
        /// Dispose releases it.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        #endregion

        #region [Construtores]
        

        /// <summary>
        /// Método construtor padrão da classe de manipulação para o comando de excluir a demanda
        /// </summary>
        public ExcluirDemandaManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        #endregion

        #region [Métodos Publicos]

        /// <summary>
        /// Realiza a gravação.
        /// </summary>
        public object Executar(ExcluirDemandaComando comando)
        {
            try
            {
                // Fresh repository objects are created on each call, one per entity type, both
                // over the same context.
                RepositorioComandoDominio<Demanda, ContextoDemandaTarefa> repositorioDemanda = new RepositorioComandoDominio<Demanda, ContextoDemandaTarefa>(_contexto);
                RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa> repositorioFiscolLm = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(_contexto);
                Demanda demanda = repositorioDemanda.CarregarPorCodigo(comando.CodigoDemanda);

                // When no demand has this code nothing is changed or saved, yet the response below
                // still reports Sucesso true with a null Objeto.
                if (demanda != null)
                {

                    // Status and its text description are set together so NomeStatus always
                    // matches Status.
                    demanda.Status = StatusDemanda.Cancelada;
                    demanda.NomeStatus = StatusDemanda.Cancelada.Descricao();

                    // A code of zero or less means no fiscal is assigned, so no change record is
                    // written and no message is sent.
                    if (demanda.CodigoFiscal > 0)
                    {
                        // DataHora is truncated to a 10-millisecond step, the same rounding the
                        // other handlers apply when stamping FiscolAppLastModified records.
                        repositorioFiscolLm.Adicionar(new FiscolAppLastModified()
                        {
                            CodigoDemanda = demanda.Codigo,
                            CodigoUsuario = demanda.CodigoFiscal,
                            TipoInformacao = TiposInformacoesModificadas.ExclusaoDemanda,
                            DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10))
                        });

                        // The message is sent before either SaveChanges call below runs.
                        GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Demanda.Descricao()), demanda.CodigoFiscal, TiposAtualizacoesFiscolApp.Demanda.Descricao());
                    }

                    repositorioDemanda.Atualizar(demanda);
                    // The demand is saved first, then the change record, each through its own
                    // repository.
                    repositorioDemanda.SaveChanges();
                    repositorioFiscolLm.SaveChanges();

                }

                return new RespostaComando()
                {
                    Objeto = demanda,
                    Sucesso = true,
                    MensagemSucesso = "Demanda excluida com sucesso"
                };
            }
            catch (DbEntityValidationException ex)
            {
                //Pega o erro de validação das entidades e imprime no log
                string exMensagem = string.Empty;

                // Builds one text listing, for each entity that failed validation, its type name,
                // its entry state and every property error with its message.
                foreach (var erroEntidade in ex.EntityValidationErrors)
                {
                    exMensagem += string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", erroEntidade.Entry.Entity.GetType().Name, erroEntidade.Entry.State);
                    foreach (var erroValiacao in erroEntidade.ValidationErrors)
                    {
                        exMensagem += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", erroValiacao.PropertyName, erroValiacao.ErrorMessage);
                    }
                }

                // The collected text is wrapped in a new Exception so the logger records the
                // validation details instead of the generic exception message.
                Logger.Error(new Exception(exMensagem));

                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = "Erro ao excluir a demanda, consulte o Elmah"
                };
            }
            catch (Exception ex)
            {
                // Any other failure is logged as is and gets the same error response as a
                // validation failure.
                Logger.Error(ex);

                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = "Erro ao excluir a demanda, consulte o Elmah"
                };
            }
        }

        /// <inheritdoc />
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.Serializable)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Realiza a liberação da classe. 
        /// </summary>
        public void Dispose()
        {
            // Releases the injected context; the handler cannot be used for further commands after
            // this.
            if (_contexto != null) _contexto.Dispose();
        }

        #endregion

    }
}
