/*
 * Saves a demand, either by updating a stored one or by inserting a new one, and keeps the field
 * app informed. On update it maps the incoming edit onto the stored entity, picks change entries
 * for the old and new fiscal and notifies them. It then reconciles apontamentos and collaborators
 * and writes a field-by-field log from the differences each step adds to one shared list. On
 * insert it assigns an unused Guid, saves, then records and notifies the assigned fiscal if there
 * is one. Failures are logged and returned as an unsuccessful RespostaComando rather than thrown.
 */
namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    using Contexto.DemandaTarefa.DB;
    using Contexto.DemandaTarefa.Entidades;
    using Contexto.DemandaTarefa.Entidades.FiscolApp;
    using Contexto.DemandaTarefa.Tipos;
    using Dominio.DemandaTarefa.Enumeradores;
    using Dominio.DemandaTarefa.Especificacao;
    using Dominio.DemandaTarefa.Eventos;
    using Dominio.DemandaTarefa.ObjetoValor;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.GCM;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;
    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS.Dominio;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using InfraEstrutura.ObjetoValor;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Validation;
    using System.Linq;

    /// <summary>
    /// Classe de manipualador de comando para demanda tarefa domínio.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarDemandaManipulacaoComando : IManipuladorComando<SalvarDemandaComando>, IDisposable
    {
        /// <summary>
        /// The _contexto
        /// </summary>
        private readonly IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        /// <summary>
        /// Initializes a new instance of the <see cref="SalvarDemandaManipulacaoComando"/> class.
        /// </summary>
        /// <param name="contexto">The contexto.</param>
        public SalvarDemandaManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            this._contexto = contexto;
            // Both maps are registered for Executar. The first turns the incoming edit into a
            // detached Demanda, and the second copies that Demanda onto the stored one.
            AutoMapper.Mapper.CreateMap<DemandaEdicao, Demanda>();
            AutoMapper.Mapper.CreateMap<Demanda, Demanda>();
        }

        /// <summary>
        /// Executars the specified comando.
        /// </summary>
        /// <param name="comando">The comando.</param>
        /// <returns>Retorna o Objeto com resposta da execução do comando.</returns>
        public object Executar(SalvarDemandaComando comando)
        {
            try {
                var demanda = new Demanda();
                var repositorio = new RepositorioComandoDominio<Demanda, ContextoDemandaTarefa>(this._contexto);
                var repositorioFiscolApp = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(this._contexto);
                var repositorioLog = new RepositorioComandoDominio<DemandaTarefaLog, ContextoDemandaTarefa>(this._contexto);

                // demanda is a fresh object filled from the command, not the tracked entity. Its
                // Codigo is what the stored demand is loaded by below.
                AutoMapper.Mapper.Map(comando.Demanda, demanda);

                // A positive code takes the update path; zero or less takes the insert path.
                if (comando.Demanda.Codigo > 0) {
                    var demandaOriginal = repositorio.CarregarPorCodigo(demanda.Codigo);
                    // The stored Guid is copied first, so mapping demanda onto the stored entity
                    // later writes the same Guid back.
                    demanda.Guid = demandaOriginal.Guid;

                    // Branches pick change entries by fiscal code, where 0 means no fiscal.
                    // Original 5 and new 7 gives a delete for 5 and an add for 7. Original 5 and
                    // new 0 gives a delete for 5. Original 0 and new 7 gives an add for 7.
                    if (demandaOriginal.CodigoFiscal != demanda.CodigoFiscal && demandaOriginal.CodigoFiscal != 0 && demanda.CodigoFiscal != 0) {
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demandaOriginal.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Delete, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demanda.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Add, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                    }
                    else if (demanda.CodigoFiscal == 0 && demandaOriginal.CodigoFiscal != 0) {
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demandaOriginal.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Delete, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                    }
                    else if (demanda.CodigoFiscal != 0 && demandaOriginal.CodigoFiscal == 0) {
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demanda.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Add, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                    }
                    else if (demanda.CodigoFiscal == demandaOriginal.CodigoFiscal && demandaOriginal.Status != demanda.Status && (demandaOriginal.Status == StatusDemanda.Cancelada || demandaOriginal.Status == StatusDemanda.Concluída)) {
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demanda.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Add, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                    }
                    else if (demanda.CodigoFiscal != 0 && demandaOriginal.CodigoFiscal != 0) {
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demanda.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Update, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                    }

                    // Mandar única notificação de alteração por parâmetro independentemente de quantidade de fiscais.
                    if (demanda.CodigoFiscal > 0) {
                        GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Demanda.Descricao()), demanda.CodigoFiscal, TiposAtualizacoesFiscolApp.Demanda.Descricao());
                    }

                    // A second notice goes to the original fiscal whenever it is positive, so a
                    // reassignment from 5 to 7 notifies both fiscals.
                    if (demandaOriginal.CodigoFiscal > 0) {
                        GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Demanda.Descricao()), demandaOriginal.CodigoFiscal, TiposAtualizacoesFiscolApp.Demanda.Descricao());
                    }

                    // Tira um clone da demanda antes do map
                    var demandaOld = (Demanda)demandaOriginal.Clone();
                    // Copies every mapped value onto the tracked stored entity. The clone taken
                    // just before is the baseline for the difference list.
                    AutoMapper.Mapper.Map(demanda, demandaOriginal);
                    if (demandaOriginal.CodigoFiscal > 0) {
                        // DataAtribuido is reset to the current time on any update that has a
                        // fiscal, even an unchanged one. The new value is therefore part of what
                        // is compared below.
                        demandaOriginal.DataAtribuido = DateTime.Now;
                    }

                    // Faz o Compare da demanda pra saber a diferença
                    var alteracoes = Compare.GetDifferences(demandaOld, demandaOriginal).ToList();
                    // Marks the stored entity for update; it is persisted by
                    // repositorio.SaveChanges near the end of Executar.
                    repositorio.Atualizar(demandaOriginal);

                    // Apontamentos are touched only when the edit carries some. Collaborators are
                    // always reconciled, so an edit with no collaborator list records an exclusion
                    // for every active one.
                    if (comando.Demanda.Quantitativos != null && comando.Demanda.Quantitativos.Any()) 
                        this.AlterarApontamentosDemanda(comando.Demanda, ref alteracoes);

                    this.AlterarColaboradoresDemanda(comando.Demanda, ref alteracoes);
                    // Adds a separate DemandaLog holding only the reason, in addition to the
                    // detailed log built next.
                    this.SalvarLog(comando.Demanda);

                    var log = new DemandaTarefaLog {
                        CodigoDemanda = demanda.Codigo,
                        DataHora = DateTime.Now,
                        CodigoUsuario = comando.CodigoUsuario,
                        MotivoAlteracoes = comando.Demanda.MotivoAlteracoes
                    };
                    // A null old or current value is logged as "Nulo", as the collaborator entries do.
                    log.Alteracoes = alteracoes.Select(x => new DemandaTarefaLogAlteracoes {
                        Campo = x.PropertyName,
                        ValorAnterior = x.OldValue?.ToString() ?? "Nulo",
                        ValorAtual = x.ActualValue?.ToString() ?? "Nulo",
                        DemandaTarefaLog = log
                    }).ToList();
                    // Holds one child row per difference collected from the demand, apontamentos
                    // and collaborators. With no differences the log is still added, with an empty
                    // list.
                    repositorioLog.Adicionar(log);
                }
                else {
                    // A new demand gets a Guid that no stored demand already uses.
                    demanda.Guid = this.GetGuid(repositorio);

                    if (demanda.CodigoFiscal > 0)
                        demanda.DataAtribuido = DateTime.Now;

                    repositorio.Adicionar(demanda);
                    // The insert is saved before the change entry below reads demanda.Codigo, so
                    // that entry gets the code the insert leaves on the object.
                    repositorio.SaveChanges();

                    if (demanda.CodigoFiscal != 0) {
                        // DataHora here comes from DataAbertura rather than the clock. A null
                        // DataAbertura makes .Value throw, and the general catch then returns a
                        // failure.
                        repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoDemanda = demanda.Codigo, CodigoUsuario = demanda.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Demanda_Add, DataHora = demanda.DataAbertura.Value.Truncate(TimeSpan.FromMilliseconds(10)) });                        
                        repositorioFiscolApp.SaveChanges();

                        // Mandar única notificação de alteração por parâmetro independentemente de quantidade de fiscais.
                        GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Demanda.Descricao()), demanda.CodigoFiscal, TiposAtualizacoesFiscolApp.Demanda.Descricao());
                    }
                }

                // On update these saves persist the stored demand and the change entries. On
                // insert they run again after the earlier saves.
                repositorio.SaveChanges();
                repositorioFiscolApp.SaveChanges();

                // On update Objeto is the detached mapped copy, not the tracked stored entity.
                return new RespostaComando {
                    Objeto = demanda,
                    MensagemSucesso = "Demanda salva com sucesso",
                    Sucesso = true
                };
            }
            catch (DbEntityValidationException e) {
                string msnError = string.Empty;
                foreach (var error in e.EntityValidationErrors) {
                    msnError = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", error.Entry.Entity.GetType().Name, error.Entry.State);
                    foreach (var valErr in error.ValidationErrors) {
                        msnError += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", valErr.PropertyName, valErr.ErrorMessage);
                    }
                }

                // The validation detail goes only to the log; the caller just gets the generic
                // failure message.
                Logger.Error(new Exception(msnError));

                return new RespostaComando {
                    Sucesso = false,
                    MensagemErro = "Erro ao salvar a demanda, consulte o Elmah"
                };
            }
            catch (Exception e) {
                Logger.Error(e);
                return new RespostaComando {
                    Sucesso = false,
                    MensagemErro = "Erro ao salvar a demanda, consulte o Elmah"
                };
            }
        }

        /// <summary>
        /// Pega o GUID da demanda.
        /// </summary>
        /// <param name="repositorio">Repositorio de demanda</param>
        /// <returns>
        /// Retorna o GUID para usar na demanda.
        /// </returns>
        private string GetGuid(RepositorioComandoDominio<Demanda, ContextoDemandaTarefa> repositorio)
        {
            // Draws a new Guid and looks for a demand already holding it. On a match the method
            // calls itself and returns that call's value, so recursion stops at the first Guid not
            // in use.
            string guid = Guid.NewGuid().ToString();
            var demanda = repositorio.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarDemandaPorGuid(guid))?.ToList();

            // A null query result is treated the same as no match.
            if (demanda != null && demanda.Any())
                guid = this.GetGuid(repositorio);

            return guid;
        }

        /// <summary>
        /// Salvars the log da demanda.
        /// </summary>
        /// <param name="demanda">The demanda.</param>
        private void SalvarLog(DemandaEdicao demanda)
        {
            var demandaLog = new RepositorioComandoDominio<DemandaLog, ContextoDemandaTarefa>(this._contexto);
            demandaLog.Adicionar(new DemandaLog {
                CodigoDemanda = demanda.Codigo,
                Motivo = demanda.MotivoAlteracoes
            });
        } 

        /// <summary>
        /// Alterars the apontamentos demanda.
        /// </summary>
        /// <param name="demanda">The demanda.</param>
        /// <param name="alteracoes">The alteracoes.</param>
        private void AlterarApontamentosDemanda(DemandaEdicao demanda, ref List<PropertyDifference> alteracoes)
        {
            var demandaApontamento = new RepositorioComandoDominio<DemandaApontamento, ContextoDemandaTarefa>(this._contexto);

            // index is raised before it is used, so numbering starts at 1. A Latitude change on
            // the second item is logged as Apontamento[2].Latitude.
            int index = 0;
            foreach (var apontamento in demanda.Quantitativos)
            {
                index++;
                var apont = demandaApontamento.CarregarPorCodigo(apontamento.CodigoApontamento);

                // The clone keeps the stored values so that the field copies below can be compared
                // against them.
                var apontamentoClone = (DemandaApontamento)apont.Clone();

                apont.Endereco = apontamento.Local;
                apont.Data = apontamento.DataHora;
                apont.Latitude = apontamento.Latitude;
                apont.Longitude = apontamento.Longitude;
                apont.Medida = apontamento.Medicao;
                apont.CodigoMedida = apontamento.UnidadeMedida;
                apont.DescricaoMedida = apontamento.DescricaoMedida;

                var diff = Compare.GetDifferences(apontamentoClone, apont);

                // An item with no difference is neither updated nor logged. It still advances
                // index, so numbers follow the input order.
                if (!diff.Any())
                {
                    continue;
                }

                demandaApontamento.Atualizar(apont);

                // Differences are computed again for the log, and each name is prefixed with the
                // item number.
                alteracoes.AddRange(
                    Compare.GetDifferences(apontamentoClone, apont).Select(x =>
                    {
                        x.PropertyName = $"Apontamento[{index}].{x.PropertyName}";
                        return x;
                    })
                );
            }
            // Saves the apontamento updates through their own repository once the loop ends.
            demandaApontamento.SaveChanges();
        }

        /// <summary>
        /// Alterars the colaboradores demanda.
        /// </summary>
        /// <param name="demanda">The demanda.</param>
        /// <param name="alteracoes">The alteracoes.</param>
        private void AlterarColaboradoresDemanda(DemandaEdicao demanda, ref List<PropertyDifference> alteracoes)
        {
            var demandaColaborador = new RepositorioComandoDominio<DemandaColaborador, ContextoDemandaTarefa>(this._contexto);
            // Loads the collaborator history rows for this demand, oldest first.
            var colaboradoresAtuais = demandaColaborador.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarColaboradoresDemanda(demanda.Codigo)).OrderBy(x => x.DataHora);
            // Only the newest row per matricula counts, and a collaborator is taken as active when
            // that row has TipoAcao 1. For example, A whose newest row has another type is
            // dropped, while B whose newest row has type 1 is kept.
            var colaboradoresQueEstaoNoBanco = colaboradoresAtuais.GroupBy(x => x.MatriculaColaborador).Select(x => x.OrderByDescending(y => y.DataHora).First()).Where(x => x.TipoAcao == 1).ToList();
            if (demanda.Colaboradores != null && demanda.Colaboradores.Any()) {
                foreach (var colaborador in demanda.Colaboradores) {
                    // An incoming collaborator outside the active set gets an Inclusao row stamped
                    // with the incoming DataHora. It is also logged as a difference from Nulo to
                    // the matricula.
                    if (!colaboradoresQueEstaoNoBanco.Any(a => a.MatriculaColaborador.Equals(colaborador.Matricula))) {
                        demandaColaborador.Adicionar(new DemandaColaborador {
                            CodigoDemanda = demanda.Codigo,
                            DataHora = colaborador.DataHora,
                            Guid = Guid.NewGuid().ToString(),
                            MatriculaColaborador = colaborador.Matricula,
                            NomeColaborador = colaborador.Nome,
                            TipoAcao = (int)TipoAcoesColadorador.Inclusao
                        });
                        alteracoes.Add(new PropertyDifference {
                            PropertyName = "Colaboradores.Matricula.Inclusao",
                            OldValue = "Nulo",
                            ActualValue = colaborador.Matricula
                        });
                    }
                }
            }
            // An active collaborator missing from the incoming list gets an Exclusao row stamped
            // with the current time; when the list is null, every active one does. For example,
            // with active A and B and incoming B and C, C is included, A is excluded and B is
            // untouched. Rows are only appended here, never changed.
            foreach (var colaborador in colaboradoresQueEstaoNoBanco)
            {
                if (demanda.Colaboradores == null || !demanda.Colaboradores.Any(a => a.Matricula.Equals(colaborador.MatriculaColaborador)))
                {
                    demandaColaborador.Adicionar(new DemandaColaborador
                    {
                        CodigoDemanda = demanda.Codigo,
                        DataHora = DateTime.Now,
                        Guid = Guid.NewGuid().ToString(),
                        MatriculaColaborador = colaborador.MatriculaColaborador,
                        NomeColaborador = colaborador.NomeColaborador,
                        TipoAcao = (int)TipoAcoesColadorador.Exclusao
                    });
                    alteracoes.Add(new PropertyDifference
                    {
                        PropertyName = "Colaboradores.Matricula.Exclusao",
                        OldValue = colaborador.MatriculaColaborador,
                        ActualValue = "Nulo"
                    });
                }
            }
            // Saves the appended history rows through their own repository.
            demandaColaborador.SaveChanges();
        }

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por quem o executa.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // Keeps the transaction so PossuiTransacaoAberta can report it. ReadUncommitted is
            // used unless the caller passes another level.
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True once BeginTransaction has run on this instance, since the field is assigned
            // nowhere else here.
            return _transacao != null;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The handler disposes the context it was given, which every repository created in
            // this class shares.
            if (this._contexto != null)
                this._contexto.Dispose();
        }
    }
}
