/*
 * Handles AtivarFormaComando. It loads the form and, only if it is in Edicao status, activates it
 * inside one transaction, finalizing the forms it replaces and moving the entity links over to it.
 * Both repositories are built over the same injected context, which the transaction also wraps and
 * Dispose releases. The steps run in this order: finalize the origin form, finalize the other
 * active forms of the group, mark the form Ativa, flag the origin form's links deleted, restore
 * this form's links, then commit. Every path returns a RespostaComando; exceptions are logged and
 * become a failure response.
 */
using Contexto.CadastroFormas.DB;
using Contexto.CadastroFormas.Entidades;
using Contexto.CadastroFormas.Tipos;
using Dominio.Geral;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using System;
using System.Linq;
using System.Transactions;
using Dominio.CadastroFormas.ObjetoValor;
using System.Data.Entity;
using System.Linq.Expressions;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.Geral.Especificacoes;

namespace Dominio.CadastroFormas.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class AtivarFormaManipulacaoComando :
        IManipuladorComando<AtivarFormaComando>, IDisposable
    {
        /// <summary>
        /// Shared by both repositories and the transaction. The handler disposes it, so it cannot
        /// be reused after Dispose.
        /// </summary>
        private IContextoComandoDominio<ContextoCadastroFormas> _contextoAtual = null;       
        /// <summary>
        /// Set by BeginTransaction and never cleared.
        /// </summary>
        private IContextoTransacao _transacao = null;

        public AtivarFormaManipulacaoComando(IContextoComandoDominio<ContextoCadastroFormas> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(AtivarFormaComando comando)
        {
            try
            {
                var repositorioForma = new RepositorioComandoDominio<Forma, ContextoCadastroFormas>(_contextoAtual);

                var repositorioTabVertFormas = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(_contextoAtual);

                var especificacao = CadastroFormasEspecificacao.CarregarFormaPorCodigo(comando.CodigoForma);

                // FormaOrigem is loaded eagerly because the origin form is updated through this
                // navigation property further down.
                var retorno = repositorioForma.CarregarPorEspecificacoes(especificacao, new Expression<Func<Forma, object>>[] {
                    f => f.FormaOrigem
                });

                // This is null when no form has the requested code.
                var forma = retorno.FirstOrDefault();

                var especificacaoFormaAtiva = CadastroFormasEspecificacao.ConsultarFormaExistenteAtiva(comando.CodigoGrupoEntidade);

                // These are the candidates to finalize: forms linked to the same group, still
                // Ativa, other than the one being activated. Their links are loaded so they can be
                // flagged deleted along with the form.
                var formasParaInativar = repositorioForma.CarregarPorEspecificacoes(especificacaoFormaAtiva, x => x.TabVertRepFormas).Where(a => a.Codigo != forma.Codigo && a.StatusForma == (int)StatusForma.Ativa).ToList();

                // Any other status, or no form at all, yields a failure response and changes
                // nothing.
                if (forma != null && forma.StatusForma.Equals((int)StatusForma.Edicao))
                {
                    using (var transacao = BeginTransaction())
                    {
                    if (forma.CodigoFormaOrigem != null)
                    {
                        var formaOrigem = forma.FormaOrigem;
                        formaOrigem.StatusForma = (int)StatusForma.Finalizada;
                        formaOrigem.DataFinalizacao = DateTime.Now;
                        repositorioForma.Atualizar(formaOrigem);
                        repositorioForma.SaveChanges();
                    }

                    if (formasParaInativar != null)
                        foreach (var f in formasParaInativar)
                        {
                            // && binds tighter than ||. When the form has an origin, only that
                            // origin among the candidates is finalized; without an origin, every
                            // candidate is. Example: with origin 7 and candidates 7 and 9, only 7
                            // is finalized; with no origin, both 7 and 9 are.
                            if (forma.CodigoFormaOrigem != null && f.Codigo == forma.CodigoFormaOrigem ||
                                forma.CodigoFormaOrigem == null)
                            {
                                f.StatusForma = (int)StatusForma.Finalizada;
                                f.DataFinalizacao = DateTime.Now;
                                f.TabVertRepFormas?.ForEach(f2 =>
                                {
                                    f2.Apagado = "T";
                                });
                                repositorioForma.Atualizar(f);
                                repositorioForma.SaveChanges();
                            }
                        }

                    // The form becomes Ativa only after the forms it replaces have been finalized
                    // and saved.
                    forma.StatusForma = (int)StatusForma.Ativa;

                    repositorioForma.Atualizar(forma);

                    repositorioForma.SaveChanges();

                    if (forma.CodigoFormaOrigem != null)
                    {
                        var especificacaoTabVertFormas = CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorForma(forma.CodigoFormaOrigem.Value);

                        // This specification ignores Apagado, so every link of the origin form is
                        // flagged, including ones already deleted.
                        var formaTabVertRepLista = repositorioTabVertFormas.CarregarPorEspecificacoes(especificacaoTabVertFormas);

                        //inativando anterior
                        if (formaTabVertRepLista != null && formaTabVertRepLista.Count() > 0)
                        {
                            formaTabVertRepLista.ToList().ForEach(f =>
                            {
                                f.Apagado = "T";
                                repositorioTabVertFormas.Atualizar(f);
                            });
                            repositorioTabVertFormas.SaveChanges();
                        }
                    }

                    //carregando vinculos apagados da forma
                    var especificacaoVinculoFormaEntidades = CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorForma(forma.Codigo);
                    // Every link of this form, deleted or not, is set back to "F" so the newly
                    // active form is reachable from its entities. Each link is saved as it
                    // changes.
                    var formasTabVertRepentidade = repositorioTabVertFormas.CarregarPorEspecificacoes(especificacaoVinculoFormaEntidades);

                    if (formasTabVertRepentidade != null && formasTabVertRepentidade.Count() > 0)
                    {
                        formasTabVertRepentidade.ToList().ForEach(f =>
                        {
                            f.Apagado = "F";
                            repositorioTabVertFormas.Atualizar(f);
                            repositorioTabVertFormas.SaveChanges();
                        });
                    }

                    repositorioForma.SaveChanges();

                    // The commit runs only after every step above succeeds; an exception before it
                    // goes straight to the catch.
                    transacao.Commit();
                    }
                }
                else
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemErro = "Erro ao ativar Forma",
                    };

                // The response carries the activated Forma entity itself.
                return new RespostaComando()
                {
                    Sucesso = true,
                    Objeto = forma,
                    MensagemSucesso = "Ok"
                };
            }
            catch (Exception ex)
            {
                // Every failure is reported as an unsuccessful response rather than thrown.
                // Changes saved by the earlier SaveChanges calls are rolled back when the
                // transaction is left without being committed.
                Logger.Error(ex);

                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }
        }    

        #region IManipuladorComando<AtivarFormaComando>

        /// <summary>
        /// Guarda a transação aberta no campo, para PossuiTransacaoAberta.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoCadastroFormas>(_contextoAtual, isolationLevel);

            return _transacao;
        }

        /// <summary>
        /// Reports whether a transaction was ever begun. It stays true after commit because
        /// _transacao is never reset.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        #endregion IManipuladorComando<AtivarFormaComando>

        /// <summary>
        /// Also disposes the context that was injected through the constructor.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
