/*
 * Saves a task sent as a TarefaOV: a positive Codigo updates the stored Tarefa, and any other
 * value inserts a new one with a Guid no stored task has. On update the entity is cloned,
 * overwritten by AutoMapper and compared with the clone. The measurement and collaborator helpers
 * append their own differences to that list, which becomes a DemandaTarefaLog. Every repository is
 * built over the one injected context, and Executar opens the transaction through BeginTransaction
 * before using them, committing only after the final SaveChanges. App notifications go to the
 * fiscal codes involved.
 */
using AutoMapper;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Eventos;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor.Rest.GCM;
using Dominio.DemandaTarefa.Especificacao;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Executar does not let exceptions reach the caller; any exception is logged and turned into a
    /// RespostaComando with Sucesso false.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarTarefaManipulacaoComando : IManipuladorComando<SalvarTarefaComando>, IDisposable
    {
        /// <summary>
        /// The one context shared by the transaction and by every repository created in Executar
        /// and its helpers, so all their changes belong to the same unit of work; Dispose releases
        /// it.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public SalvarTarefaManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
            // AutoMapper's static configuration is registered again each time a handler is built;
            // the TarefaOV to Tarefa map is what copies the incoming task onto the entity in both
            // the update and insert paths.
            Mapper.CreateMap<TarefaOV, Tarefa>();
            Mapper.CreateMap<Tarefa, Tarefa>();
        }

        public object Executar(SalvarTarefaComando comando)
        {
            try
            {
                // The helpers' saves, the task's and the log's commit together, or none does.
                using var transacao = BeginTransaction();
                var repositorioTarefa = new RepositorioComandoDominio<Tarefa, ContextoDemandaTarefa>(_contexto);
                var repositorioFiscolAppLastModified = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(_contexto);
                var repositorioLog = new RepositorioComandoDominio<DemandaTarefaLog, ContextoDemandaTarefa>(_contexto);
                // A missing count is set to 0 before mapping, so the entity receives 0 rather than
                // null.
                if (!comando.Tarefa.QuantidadeApontamentos.HasValue)
                    comando.Tarefa.QuantidadeApontamentos = 0;
                var resultado = new Tarefa();
                // NomeStatus is filled from the status description here so the map copies it to
                // the entity along with the other fields.
                comando.Tarefa.NomeStatus = comando.Tarefa.Status.Descricao();
                if (comando.Tarefa.Codigo > 0)
                {
                    var tarefaEntidade = repositorioTarefa.CarregarPorCodigo(comando.Tarefa.Codigo);

                    // App change records and notifications are produced only when the stored task
                    // has StatusAgendamento "T"; other tasks skip straight to the diff.
                    if (tarefaEntidade.StatusAgendamento == "T") 
                    {
                        // Three cases by fiscal code. With old 5 and new 7, 5 gets TarefaRemover
                        // and 7 gets TarefaAtualizar. With old 5 and new 0, only 5 gets
                        // TarefaRemover. Anything else gets TarefaAdicionar for the new code,
                        // including old 5 and new 5, or old 0 and new 0. Timestamps are truncated
                        // to 10 ms.
                        if (tarefaEntidade.CodigoFiscal != comando.Tarefa.CodigoFiscal && tarefaEntidade.CodigoFiscal != 0 && comando.Tarefa.CodigoFiscal != 0)
                        {
                            repositorioFiscolAppLastModified.Adicionar(new FiscolAppLastModified { CodigoTarefa = comando.Tarefa.Codigo, CodigoUsuario = tarefaEntidade.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.TarefaRemover, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                            repositorioFiscolAppLastModified.Adicionar(new FiscolAppLastModified { CodigoTarefa = comando.Tarefa.Codigo, CodigoUsuario = comando.Tarefa.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.TarefaAtualizar, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                        }
                        else if (comando.Tarefa.CodigoFiscal == 0 && tarefaEntidade.CodigoFiscal != 0)
                        {
                            repositorioFiscolAppLastModified.Adicionar(new FiscolAppLastModified { CodigoTarefa = comando.Tarefa.Codigo, CodigoUsuario = tarefaEntidade.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.TarefaRemover, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                        }
                        else
                        {
                            repositorioFiscolAppLastModified.Adicionar(new FiscolAppLastModified { CodigoTarefa = comando.Tarefa.Codigo, CodigoUsuario = comando.Tarefa.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.TarefaAdicionar, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                        }
                        // Both the new and the old fiscal are notified before anything is saved;
                        // when they are the same code, that fiscal receives two messages.
                        if (comando.Tarefa.CodigoFiscal > 0)
                        {
                            GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Tarefa.Descricao()), comando.Tarefa.CodigoFiscal, TiposAtualizacoesFiscolApp.Tarefa.Descricao());
                        }
                        if (tarefaEntidade.CodigoFiscal > 0)
                        {
                            GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Tarefa.Descricao()), tarefaEntidade.CodigoFiscal, TiposAtualizacoesFiscolApp.Tarefa.Descricao());
                        }
                    }

                    // The clone keeps the values from before the map, so GetDifferences can report
                    // each changed property with its old and new value.
                    var tarefaClone = (Tarefa)tarefaEntidade.Clone();

                    Mapper.Map(comando.Tarefa, tarefaEntidade);
                    // The collection copied by the map is dropped before diffing and updating;
                    // measurements are applied one by one by AlterarApontamentosTarefa instead.
                    tarefaEntidade.ApontamentoTarefas = null;

                    // Materialised as a list because the helpers append to it through ref before
                    // it becomes the log entries.
                    var retorno = Compare.GetDifferences(tarefaClone, tarefaEntidade).ToList();

                    repositorioTarefa.Atualizar(tarefaEntidade);

                    if (comando.Tarefa.ApontamentoTarefas != null && comando.Tarefa.ApontamentoTarefas.Any())
                        AlterarApontamentosTarefa(comando.Tarefa, ref retorno);

                    // This call also runs when the incoming list is null or empty, and then every
                    // currently active collaborator is recorded as excluded.
                    AlterarColaboradoresTarefa(comando.Tarefa, ref retorno);

                    resultado = tarefaEntidade;

                    // A log is written on every update, even when no differences were found; new
                    // tasks get no log.
                    var log = new DemandaTarefaLog()
                    {
                        CodigoTarefa = resultado.Codigo,
                        DataHora = DateTime.Now,
                        CodigoUsuario = comando.CodigoUsuario,
                        MotivoAlteracoes = comando.Tarefa.MotivoAlteracoes
                    };
                    // OldValue and ActualValue are turned into text here; a null value is logged
                    // as "Nulo", as the collaborator entries do.
                    log.Alteracoes = retorno.Select(x => new DemandaTarefaLogAlteracoes
                    {
                        Campo = x.PropertyName,
                        ValorAnterior = x.OldValue?.ToString() ?? "Nulo",
                        ValorAtual = x.ActualValue?.ToString() ?? "Nulo",
                        DemandaTarefaLog = log
                    }).ToList();

                    repositorioLog.Adicionar(log);
                }
                else
                {
                    // For a new task the map targets a fresh Tarefa, and the entity returned by
                    // Adicionar replaces it as the result.
                    Mapper.Map(comando.Tarefa, resultado);
                    resultado.Guid = GetGuid(repositorioTarefa);

                    resultado = repositorioTarefa.Adicionar(resultado);

                    // The insert path notifies unconditionally, whatever the status, and does so
                    // before SaveChanges and the commit.
                    GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Tarefa.Descricao()), resultado.CodigoFiscal, TiposAtualizacoesFiscolApp.Tarefa.Descricao());
                }
                // Measurement and collaborator changes are saved inside their own helpers before
                // this call; they stay in the transaction, which a failure here rolls back.
                repositorioTarefa.SaveChanges();
                transacao.Commit();
                return new RespostaComando { Objeto = resultado, MensagemSucesso = "Tarefa salva com sucesso", Sucesso = true };
            }
            catch (DbEntityValidationException ex)
            {
                // Entity Framework validation failures are turned into text for the error log
                // only; the caller gets the same generic message as for any other exception.
                string retorno = string.Empty;

                foreach (DbEntityValidationResult entityErr in ex.EntityValidationErrors)
                {
                    retorno = $"A entidade do tipo: \"{entityErr.Entry.Entity.GetType().Name}\" no status \"{entityErr.Entry.State.ToString()}\" possui os seguintes errors de validação:";

                    foreach (DbValidationError error in entityErr.ValidationErrors)
                    {
                        retorno += $"- Propriedade: \"{error.PropertyName}\", Erro: \"{error.ErrorMessage}\"";
                    }
                }
                Logger.Error(new Exception(retorno));
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar a tarefa, consulte o Elmah" };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar a tarefa, consulte o Elmah" };
            }
        }

        /// <summary>
        /// Draws a new GUID and looks for a task already carrying it; on a match it recurses to
        /// draw another, so the returned string is one no stored task holds.
        /// </summary>
        private string GetGuid(RepositorioComandoDominio<Tarefa, ContextoDemandaTarefa> repositorio)
        {
            var guid = Guid.NewGuid().ToString();
            var consulta = repositorio.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarTarefaPorGuid(guid)).ToList();

            if (consulta != null && consulta.Any())
                guid = GetGuid(repositorio);

            return guid;
        }

        /// <summary>
        /// Each incoming measurement is loaded by Codigo, cloned, given the editable fields and
        /// compared; only changed ones are updated and logged.
        /// </summary>
        private void AlterarApontamentosTarefa(TarefaOV tarefa, ref List<PropertyDifference> alteracoes)
        {
            var repositorioTarefaApontamento = new RepositorioComandoDominio<TarefaApontamento, ContextoDemandaTarefa>(_contexto);

            var index = 0;
            foreach (var apontamentoTarefa in tarefa.ApontamentoTarefas)
            {
                // The counter is 1-based and advances for unchanged items too, so a change to the
                // third item's Medida is logged as RegistroFotografico[3].Medida.
                index++;

                var apontamentoTarefaEntidade = repositorioTarefaApontamento.CarregarPorCodigo(apontamentoTarefa.Codigo);
                var apontamentoTarefaEntidadeClone = (TarefaApontamento)apontamentoTarefaEntidade.Clone();

                apontamentoTarefaEntidade.CodigoTipoServico = apontamentoTarefa.CodigoTipoServico;
                apontamentoTarefaEntidade.CodigoSubTipoServico = apontamentoTarefa.CodigoSubTipoServico;
                apontamentoTarefaEntidade.CodigoMedida = apontamentoTarefa.CodigoMedida;
                apontamentoTarefaEntidade.DescricaoMedida = apontamentoTarefa.DescricaoMedida;
                apontamentoTarefaEntidade.Medida = apontamentoTarefa.Medida;
                apontamentoTarefaEntidade.Observacao = apontamentoTarefa.Observacao;
                apontamentoTarefaEntidade.DescricaoMedida = apontamentoTarefa.DescricaoMedida;

                if (!Compare.GetDifferences(apontamentoTarefaEntidadeClone, apontamentoTarefaEntidade).Any())
                    continue;

                repositorioTarefaApontamento.Atualizar(apontamentoTarefaEntidade);
                // The differences are computed again here and renamed with the position prefix
                // before being appended to the caller's list.
                alteracoes.AddRange(Compare.GetDifferences(apontamentoTarefaEntidadeClone, apontamentoTarefaEntidade).Select(x =>
                {
                    x.PropertyName = $"RegistroFotografico[{index}].{x.PropertyName}";
                    return x;
                }).ToList());
            }

            repositorioTarefaApontamento.SaveChanges();
        }

        /// <summary>
        /// Collaborator rows form an append-only history: a matricula is active when its latest row
        /// is an Inclusao. For example, Inclusao at 9:00 then Exclusao at 10:00 leaves it inactive,
        /// and sending it again adds a new Inclusao.
        /// </summary>
        private void AlterarColaboradoresTarefa(TarefaOV tarefa, ref List<PropertyDifference> alteracoes)
        {
            var repositorioTarefaColaborador = new RepositorioComandoDominio<TarefaColaborador, ContextoDemandaTarefa>(_contexto);

            var colaboradoresTarefaEntidade = repositorioTarefaColaborador.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarColaboradoresTarefa(tarefa.Codigo)).OrderBy(x => x.DataHora);

            var colaboradoresTarefa = colaboradoresTarefaEntidade
            .GroupBy(x => x.MatriculaColaborador)
            .Select(x => x.OrderByDescending(y => y.DataHora).First())
            .Where(x => x.TipoAcao == TarefaColaboradorTipoAcoes.Inclusao)
            .ToList();


            if (tarefa.Colaboradores != null && tarefa.Colaboradores.Any())
            {
                // Incoming collaborators not yet active get an Inclusao row stamped with the
                // incoming DataHora.
                foreach (var colaborador in tarefa.Colaboradores)
                {
                    if (colaboradoresTarefa.Any(a => a.MatriculaColaborador.Equals(colaborador.Matricula))) continue;

                    repositorioTarefaColaborador.Adicionar(new TarefaColaborador
                    {
                        CodigoTarefa = tarefa.Codigo,
                        DataHora = colaborador.DataHora,
                        Guid = Guid.NewGuid().ToString(),
                        MatriculaColaborador = colaborador.Matricula,
                        NomeColaborador = colaborador.Nome,
                        TipoAcao = TarefaColaboradorTipoAcoes.Inclusao
                    });
                    alteracoes.Add(new PropertyDifference { PropertyName = "Colaboradores.Matricula.Inclusao", OldValue = "Nulo", ActualValue = colaborador.Matricula });
                }
            }

            // Active collaborators missing from the incoming list get an Exclusao row stamped with
            // the current time; no existing row is changed or deleted.
            foreach (var colaborador in colaboradoresTarefa)
            {
                if (tarefa.Colaboradores != null && tarefa.Colaboradores.Any(a => a.Matricula.Equals(colaborador.MatriculaColaborador))) continue;
                repositorioTarefaColaborador.Adicionar(new TarefaColaborador
                {
                    CodigoTarefa = tarefa.Codigo,
                    DataHora = DateTime.Now,
                    Guid = Guid.NewGuid().ToString(),
                    MatriculaColaborador = colaborador.MatriculaColaborador,
                    NomeColaborador = colaborador.NomeColaborador,
                    TipoAcao = TarefaColaboradorTipoAcoes.Exclusao
                });
                alteracoes.Add(new PropertyDifference { PropertyName = "Colaboradores.Matricula.Exclusao", OldValue = colaborador.MatriculaColaborador, ActualValue = "Nulo" });
            }

            repositorioTarefaColaborador.SaveChanges();
        }

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por Executar.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        /// <summary>
        /// Read uncommitted is the default isolation; the transaction wraps the handler's own
        /// context, so the repositories work inside it.
        /// </summary>
        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        /// <summary>
        /// Reports true once BeginTransaction has run on this instance, since nothing here resets
        /// the field after a commit or dispose.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Disposing the handler disposes the injected context, so the handler and its repositories
        /// cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _contexto?.Dispose();
        }
    }
}
