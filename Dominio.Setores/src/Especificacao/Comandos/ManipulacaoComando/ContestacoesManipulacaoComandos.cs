/*
 * Six command handlers for disputes (Contestacao) and related records: editing, finalizing and
 * reopening a dispute, soft-deleting a justification, approving an RD, and attaching files to a
 * history entry. Each handler receives a domain context through its constructor and creates
 * short-lived generic repositories over that same context inside Executar. Executar runs under a
 * per-instance lock, loads entities by code, changes and saves them, and returns a RespostaComando
 * whose Objeto carries the affected entities or keys. Several handlers save in a set order so that
 * keys generated by one save are available to the next step. Each handler disposes the context in
 * Dispose, and none of them implements BeginTransaction or PossuiTransacaoAberta.
 */
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Edits a dispute. It sets the new status, appends a history row, optionally records trecho
    /// history rows, approves trechos and stores attachments, then returns the dispute together
    /// with its sector and responsible user.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class EditarContestacaoManipulacaoComando : IManipuladorComando<EditarContestacaoComando>, IDisposable
    {
        /// <summary>
        /// Every repository built in this class wraps this one context, so entities loaded or added
        /// by one repository are tracked alongside those of the others during a call.
        /// </summary>
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> _contexto;
        readonly object syncObj = new object();

        public EditarContestacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Not implemented, so callers cannot open a transaction through this handler. The default
        /// isolation level is never used.
        /// </summary>
        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// There is no try/catch here, so a failure while loading or saving reaches the caller as
        /// an exception rather than as a RespostaComando with Sucesso false.
        /// </summary>
        public object Executar(EditarContestacaoComando comando)
        {
            // The lock covers only this handler instance. Other instances using another context
            // are not serialized with it.
            lock (syncObj)
            {
                var repositorioContestacao = new RepositorioComandoDominio<Contestacao, ContextoSetores>(_contexto);
                var contestacao = repositorioContestacao.CarregarPorCodigo(comando.CodigoContestacao);
                // AcaoContestar selects the new status: Respondido when true, Contestado when
                // false. SalvarHistorico and SalvarTrechos also branch on this same flag.
                contestacao.StatusContestacao = comando.AcaoContestar ? StatusContestacao.Respondido : StatusContestacao.Contestado;
                // The status change is only marked here and is not saved on its own line. It is
                // written by the first SaveChanges that runs on the shared context, which is the
                // one inside SalvarHistorico.
                repositorioContestacao.Atualizar(contestacao);

                // The history row is saved first because trechos and attachments need its
                // generated Codigo. That key only exists after SaveChanges.
                ContestacaoHistorico historico = SalvarHistorico(comando, contestacao);
                // Example: AcaoContestar false with Trechos null skips the call, while
                // AcaoContestar true with Trechos null still calls it so that the approval pass
                // inside SalvarTrechos can run.
                if (comando.Trechos != null || comando.AcaoContestar)
                    SalvarTrechos(comando.Trechos, historico.Codigo, comando);
                // Attachments need the new history key, so they are saved after SalvarHistorico.
                // The cast requires comando.Data to hold a value whenever Files is not null.
                if (comando.Files != null)
                    SalvarArquivos(comando.Files, historico.Codigo, (DateTime)comando.Data);

                // The sector and user are loaded after all saves and are used only to build the
                // response.
                var repositorioSetor = new RepositorioComandoDominio<Setor, ContextoSetores>(_contexto);
                var setor = repositorioSetor.CarregarPorCodigo(contestacao.CodigoSetor);

                var repositorioUsuario = new RepositorioComandoDominio<Usuario, ContextoSetores>(_contexto);
                var objUsuario = repositorioUsuario.CarregarPorCodigo(contestacao.CodigoUsuario);
                // This assignment comes after the last SaveChanges in this method, so here it only
                // fills the returned dispute.
                contestacao.Responsavel = objUsuario;

                // Reaching this point means every step completed, so Sucesso is set to true with
                // no other check.
                return new RespostaComando()
                {
                    Objeto = new ContestacaoComando()
                    {
                        Contestacao = contestacao,
				    Setor = setor
                    },
                    Sucesso = true
                };
            }
        }
        /// <summary>
        /// Responsavel and Operador are opposite "T"/"F" flags set by AcaoContestar. For example,
        /// true gives Responsavel "T" and Operador "F", and false gives the reverse. DataCadastro
        /// comes from the server's local clock.
        /// </summary>
        private ContestacaoHistorico SalvarHistorico(EditarContestacaoComando comando, Contestacao contestacao)
        {
            var contestacaoHistorico = new ContestacaoHistorico()
            {
                CodigoContestacao = contestacao.Codigo,
                CodigoUsuario = comando.CodigoUsuario,
                DataCadastro = DateTime.Now,
                Observacao = comando.Observacao,
                Justificativa = comando.Justificativa,
                Responsavel = comando.AcaoContestar ? "T" : "F",
                Operador = comando.AcaoContestar ? "F" : "T"
            };
            var historico = new RepositorioComandoDominio<ContestacaoHistorico, ContextoSetores>(_contexto);
            historico.Adicionar(contestacaoHistorico);
            historico.SaveChanges();
            return contestacaoHistorico;
        }

        /// <summary>
        /// codigoHistorico is the key of the history row that SalvarHistorico just saved, and every
        /// history trecho row created here points to it.
        /// </summary>
        private void SalvarTrechos(List<TrechoContestacao> trechos, int codigoHistorico, EditarContestacaoComando comando)
        {
            // Null or empty trechos skip creating history rows. The approval pass further down
            // still runs when AcaoContestar is true.
            if (trechos != null && trechos.Any())
            {
                var repositorioHistTrecho = new RepositorioComandoDominio<ContestacaoHistoricoTrecho, ContextoSetores>(_contexto);
                trechos.ForEach(item =>
                {
                    var contestacaoTrecho = new ContestacaoHistoricoTrecho()
                    {
                        CodigoHistorico = codigoHistorico,
                        CodigoTrecho = comando.AcaoContestar ? item.CodigoTrecho : item.Codigo,
                        Observacao = item.Descricao,
                        Justificativa = item.Justificativa
                    };
                    repositorioHistTrecho.Adicionar(contestacaoTrecho);
                });
                // All history trecho rows are added first and then saved with one SaveChanges
                // call.
                repositorioHistTrecho.SaveChanges();
            }

            if (comando.AcaoContestar)
            {
                var repositorioTrecho = new RepositorioComandoDominio<ContestacaoTrecho, ContextoSetores>(_contexto);
                // Loads the trechos stored for this dispute so they can be compared with the ones
                // listed in the command.
                List<ContestacaoTrecho> contTrechos = repositorioTrecho.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarContestacaoTrecho(comando.CodigoContestacao)).ToList();
                // Trechos already stored for this dispute that the command does not list are
                // marked approved. If the command sends no trechos, every stored trecho is
                // approved.
                List<ContestacaoTrecho> trechosNaoEncontrados = contTrechos.Where(x => trechos == null || !trechos.Any(y => y.CodigoTrecho == x.Codigo)).ToList();
                // The comparison matches a command item's CodigoTrecho against a stored trecho's
                // Codigo. Example: if trechos 1, 2 and 3 are stored and the command lists
                // CodigoTrecho 2, trechos 1 and 3 get Aprovado "T" and trecho 2 is left unchanged.
                trechosNaoEncontrados.ForEach(cTrecho =>
                {
                    cTrecho.Aprovado = "T";
                    repositorioTrecho.Atualizar(cTrecho);
                });
                // Runs even when no trecho was marked approved.
                repositorioTrecho.SaveChanges();
            }
        }

        /// <summary>
        /// Every attachment gets the same history code and the same timestamp, and the file string
        /// is stored unchanged in Anexo. An empty list adds nothing before the save.
        /// </summary>
        private void SalvarArquivos(List<string> files, int codigo, DateTime data)
        {
            var repositorioHistContestacao = new RepositorioComandoDominio<ContestacaoHistoricoAnexo, ContextoSetores>(_contexto);
            foreach (string file in files)
            {
                var contestacaoHIstAnexo = new ContestacaoHistoricoAnexo()
                {
                    CodigoHistorico = codigo,
                    Anexo = file,
                    DataHora = data
                };
                repositorioHistContestacao.Adicionar(contestacaoHIstAnexo);
            }
            repositorioHistContestacao.SaveChanges();
        }

        /// <summary>
        /// Not implemented, so any caller that checks for an open transaction receives
        /// NotImplementedException.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The null check only protects against a handler constructed with a null context.
        /// </summary>
        public void Dispose()
        {
            // The handler disposes the context it was given, so that context must not be used
            // after this handler is disposed.
            if (_contexto != null) _contexto.Dispose();
        }
    }

    /// <summary>
    /// Soft-deletes a justification. Unlike the dispute handlers, it catches every exception, logs
    /// it, and returns a failure result instead of throwing.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class ExcluirJustificativaManipulacaoComando : IManipuladorComando<ExcluirJustificativaComando>, IDisposable
    {
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> _contexto;
        readonly object syncObj = new object();

        public ExcluirJustificativaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Objeto holds the requested justification code whether the call succeeds or fails, so
        /// callers must read Sucesso to tell the two outcomes apart.
        /// </summary>
        public object Executar(ExcluirJustificativaComando comando)
        {
            lock (syncObj)
            {
                try
                {
                    var repositorioJustificativa = new RepositorioComandoDominio<ContestacaoJustificativa, ContextoSetores>(_contexto);
                    // A justification that cannot be loaded makes the lines below throw, and the
                    // catch block turns that into a failure result.
                    var justificativa = repositorioJustificativa.CarregarPorCodigo(comando.CodigoJustificativa);
                    // This is a soft delete: the row stays and is flagged Apagado. DataHora and
                    // CodigoUsuario then record when and by whom it was deleted.
                    justificativa.Apagado = TiposLogicos.Sim;
                    justificativa.DataHora = DateTime.Now;
                    justificativa.CodigoUsuario = comando.CodigoUsuario;
                    repositorioJustificativa.Atualizar(justificativa);
                    repositorioJustificativa.SaveChanges();
                    return new RespostaComando()
                    {
                        Objeto = comando.CodigoJustificativa,
                        Sucesso = true
                    };
                }
                catch (Exception ex)
                {
                    // The exception is logged here, and the caller only receives the fixed message
                    // below, which points to the error log.
                    Logger.Error(ex);
                    return new RespostaComando()
                    {
                        Objeto = comando.CodigoJustificativa,
                        Sucesso = false,
                        MensagemErro = "Ocorreu algum erro inesperado. Consultar elmah."
                    };
                }
            }
        }

        public void Dispose()
        {
            if (_contexto != null) _contexto.Dispose();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Finalizes a dispute with the status given in the command. For NaoContestado it also approves
    /// the trechos, then writes a history entry and returns the dispute, its sector and the new
    /// history key.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class FinalizarContestacaoManipulacaoComando : IManipuladorComando<FinalizarContestacaoComando>, IDisposable
    {
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> _contexto;
        readonly object syncObj = new object();

        public FinalizarContestacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// There is no try/catch, so exceptions from loading or saving propagate to the caller.
        /// </summary>
        public object Executar(FinalizarContestacaoComando comando)
        {
            lock (syncObj)
            {
                var repositorioContestacao = new RepositorioComandoDominio<Contestacao, ContextoSetores>(_contexto);
                var contestacao = repositorioContestacao.CarregarPorCodigo(comando.CodigoContestacao);
                // The status is copied from the command without checking the dispute's current
                // status.
                contestacao.StatusContestacao = comando.Status;

                var repositorioTrecho = new RepositorioComandoDominio<ContestacaoTrecho, ContextoSetores>(_contexto);
                // Finalizing as NaoContestado approves every trecho of the dispute. These updates
                // are saved together with the dispute by the SaveChanges call below.
                if (contestacao.StatusContestacao == StatusContestacao.NaoContestado)
                {
                    var contrechos = repositorioTrecho.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarContestacaoTrecho(contestacao.Codigo)).ToList();
                    contrechos.ForEach(cTrecho =>
                    {
                        cTrecho.Aprovado = "T";
                        repositorioTrecho.Atualizar(cTrecho);
                    });
                }
                repositorioContestacao.Atualizar(contestacao);
                // Both repositories share _contexto, so this single SaveChanges also saves the
                // trecho approvals.
                repositorioContestacao.SaveChanges();

                // When no observation is given, the status description is used as the observation.
                // This writes back into the command object.
                if (String.IsNullOrEmpty(comando.Observacao))
                    comando.Observacao = ((Enum)comando.Status).Descricao();
                // The history row is written by a second SaveChanges after the dispute has already
                // been saved. This method does not wrap the two saves in one transaction.
                var historico = SalvarHistorico(comando, contestacao);

                var repositorioSetor = new RepositorioComandoDominio<Setor, ContextoSetores>(_contexto);
                var setor = repositorioSetor.CarregarPorCodigo(contestacao.CodigoSetor);

                var repositorioUsuario = new RepositorioComandoDominio<Usuario, ContextoSetores>(_contexto);
                var objUsuario = repositorioUsuario.CarregarPorCodigo(contestacao.CodigoUsuario);
                contestacao.Responsavel = objUsuario;

                // Unlike the response from EditarContestacao, this one also carries the new
                // history key, which the caller can use to attach files to that entry.
                return new RespostaComando()
                {
                    Objeto = new ContestacaoComandoResposta()
                    {
                        Contestacao = contestacao,
                        Setor = setor,
                        CodigoContestacaoHistorico = historico.Codigo
                    },
                    Sucesso = true
                };
            }
        }
        /// <summary>
        /// The flags are fixed at Responsavel "T" and Operador "F", the same pair EditarContestacao
        /// writes when AcaoContestar is true. Justificativa is left unset.
        /// </summary>
        private ContestacaoHistorico SalvarHistorico(FinalizarContestacaoComando comando, Contestacao contestacao)
        {
            var contestacaoHistorico = new ContestacaoHistorico()
            {
                CodigoContestacao = contestacao.Codigo,
                CodigoUsuario = comando.CodigoUsuario,
                DataCadastro = DateTime.Now,
                Observacao = comando.Observacao,
                Responsavel = "T",
                Operador = "F"
            };
            var historico = new RepositorioComandoDominio<ContestacaoHistorico, ContextoSetores>(_contexto);
            historico.Adicionar(contestacaoHistorico);
            historico.SaveChanges();
            return contestacaoHistorico;
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            if (_contexto != null) _contexto.Dispose();
        }
    }

    /// <summary>
    /// Approves an RD. Depending on the status of the SetorRealizado, it either marks the linked
    /// SetorManual as approved or closes the SetorRealizado. Any failure is logged and returned as
    /// Sucesso false.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class HomologarRDManipulacaoComando : IManipuladorComando<HomologarRDComando>, IDisposable
    {
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> _contexto;
        readonly object syncObj = new object();

        public HomologarRDManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(HomologarRDComando comando)
        {
            lock (syncObj)
            {
                try
                {
                    var repositorioSetorRealizado = new RepositorioComandoDominio<SetorRealizado, ContextoSetores>(_contexto);
                    // A SetorRealizado that is missing or has a null Status makes the Equals call
                    // below throw, and the catch block turns that into a failure result.
                    var setorRealizado = repositorioSetorRealizado.CarregarPorCodigo(comando.CodigoSetorRealizado);

                    // A SetorRealizado with status "A" is approved through its SetorManual row.
                    // Any other status closes the SetorRealizado itself.
                    if (setorRealizado.Status.Equals("A"))
                    {
                        var repositorioSetorManual = new RepositorioComandoDominio<SetorManual, ContextoSetores>(_contexto);
                        var setorManual = repositorioSetorManual.CarregarPorEspecificacoes(
                            SetoresEspecificacao.CarregarSetorManualPorCodigoSetorRealizado(setorRealizado.Codigo)
                            ).FirstOrDefault();
                        // FirstOrDefault can return null here. The resulting exception is caught
                        // below and turned into a failure result.
                        setorManual.Homologado = TiposLogicos.Sim;
                        repositorioSetorManual.Atualizar(setorManual);
                        repositorioSetorManual.SaveChanges();
                    }
                    else
                    {
                        // Status is a string, so the enum's description text is stored rather than
                        // its numeric value.
                        setorRealizado.Status = StatusSetorRealizado.Encerrada.GetEnumDescription();
                        repositorioSetorRealizado.Atualizar(setorRealizado);
                        repositorioSetorRealizado.SaveChanges();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // Both the failure and success results put their text in MensagemSucesso, so
                    // only Sucesso tells them apart.
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemSucesso = "Ocorreu um erro inesperado ao homologar a RD."
                    };
                }

                // This is reached after either branch has saved, outside the try block.
                return new RespostaComando()
                {
                    Sucesso = true,
                    MensagemSucesso = "RD homologada com sucesso!"
                };
            }
        }

        public void Dispose()
        {
            if (_contexto != null) _contexto.Dispose();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Reopens a dispute. It picks the status to revert to from the current status and the history,
    /// appends a history entry, and returns the dispute with its sector and responsible user.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class ReabrirContestacaoManipulacaoComando : IManipuladorComando<ReabrirContestacaoComando>, IDisposable
    {
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> _contexto;
        readonly object syncObj = new object();

        public ReabrirContestacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(ReabrirContestacaoComando comando)
        {
            lock (syncObj)
            {
                var contestacaoRepositorio = new RepositorioComandoDominio<Contestacao, ContextoSetores>(_contexto);
                var historicoRepositorio = new RepositorioComandoDominio<ContestacaoHistorico, ContextoSetores>(_contexto);
                var repositorioSetor = new RepositorioComandoDominio<Setor, ContextoSetores>(_contexto);
                // The history is loaded eagerly because the condition below counts its rows.
                var contestacao = contestacaoRepositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarContestacao(comando.CodigoContestacao), x => x.ContestacaoHistorico).FirstOrDefault();
                // The dispute must exist. FirstOrDefault returns null otherwise, this line then
                // throws, and nothing catches the exception.
                var setor = repositorioSetor.CarregarPorCodigo(contestacao.CodigoSetor);

                // A dispute reverts to NaoLançado only when it is NaoContestado, has exactly one
                // history row, and that row has Responsavel "T". In every other case reopening
                // sets it to Contestado.
                if (contestacao.StatusContestacao == StatusContestacao.NaoContestado && contestacao.ContestacaoHistorico.Count == 1 && contestacao.ContestacaoHistorico.FirstOrDefault(x => x.Responsavel == "T") != null)
                {
                    // Example: a NaoContestado dispute with a single history row whose Responsavel
                    // is "T" goes back to NaoLançado. The same dispute with two history rows goes
                    // to Contestado.
                    contestacao.StatusContestacao = StatusContestacao.NaoLançado;
                }
                else
                    contestacao.StatusContestacao = StatusContestacao.Contestado;

                // The status is saved together with the new history row by the SaveChanges calls
                // further down.
                contestacaoRepositorio.Atualizar(contestacao);

                // The reopen entry marks Operador as "T", which is the reverse of the flags
                // written by FinalizarContestacao.
                var contestacaoHistorico = new ContestacaoHistorico()
                {
                    CodigoContestacao = comando.CodigoContestacao,
                    CodigoUsuario = comando.CodigoUsuario,
                    DataCadastro = DateTime.Now,
                    Observacao = "Contestação reaberta.",
                    Operador = "T",
                    Responsavel = "F"
                };
                historicoRepositorio.Adicionar(contestacaoHistorico);

                // Both repositories wrap the same context, so the first SaveChanges saves the
                // status change and the new history row together. The second call finds nothing
                // left to write.
                historicoRepositorio.SaveChanges();
                contestacaoRepositorio.SaveChanges();

                // The user is loaded only after saving and is attached to the returned dispute for
                // the response.
                var repositorioUsuario = new RepositorioComandoDominio<Usuario, ContextoSetores>(_contexto);
                var objUsuario = repositorioUsuario.CarregarPorCodigo(contestacao.CodigoUsuario);
                contestacao.Responsavel = objUsuario;

                return new RespostaComando()
                {
                    Objeto = new ContestacaoComando()
                    {
                        Contestacao = contestacao,
				    Setor = setor
                    },
                    Sucesso = true
                };
            }
        }

        public void Dispose()
        {
            if (_contexto != null) _contexto.Dispose();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Adds attachments to an existing history entry identified by the command, such as the key
    /// that FinalizarContestacao returns. It returns the created attachment entities.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class SalvarArquivoContestacaoManipulacaoComando : IManipuladorComando<SalvarArquivoContestacaoComando>, IDisposable
    {
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> _contexto;
        readonly object syncObj = new object();

        public SalvarArquivoContestacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }
        /// <summary>
        /// There is no try/catch here, so a failed save propagates to the caller.
        /// </summary>
        public object Executar(SalvarArquivoContestacaoComando comando)
        {
            lock (syncObj)
            {
                var repositorioHistContestacao = new RepositorioComandoDominio<ContestacaoHistoricoAnexo, ContextoSetores>(_contexto);
                var anexos = new List<ContestacaoHistoricoAnexo>();
                // Files must not be null, because foreach would throw. An empty list saves nothing
                // and returns an empty list.
                foreach (string file in comando.Files)
                {
                    var contestacaoHIstAnexo = new ContestacaoHistoricoAnexo()
                    {
                        CodigoHistorico = comando.CodigoHistoricoContestacao,
                        Anexo = file,
                        DataHora = comando.Data
                    };
                    repositorioHistContestacao.Adicionar(contestacaoHIstAnexo);
                    // The entities are returned after SaveChanges, so their generated keys are
                    // populated by the time the caller reads them.
                    anexos.Add(contestacaoHIstAnexo);
                }
                // One SaveChanges call writes every attachment that was added in the loop.
                repositorioHistContestacao.SaveChanges();

                // Objeto is the list of created attachments, in the same order as comando.Files.
                return new RespostaComando()
                {
                    Objeto = anexos,
                    Sucesso = true
                };
            }
        }

        public void Dispose()
        {
            if (_contexto != null) _contexto.Dispose();
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
