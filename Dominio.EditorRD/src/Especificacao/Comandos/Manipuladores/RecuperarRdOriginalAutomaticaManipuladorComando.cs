/*
 * Resets a realized sector record and reopens it for processing. It loads the SetorRealizado named
 * by the command and flags its active manual entries, their apontamentos and coletas as deleted.
 * It then calls BuscarSetorOriginal with the open Dapper connection and transaction, marks the
 * record as pending and unprocessed, and adds a history row of type Recuperar. That work runs
 * inside a transaction begun on the Dapper connection, which is committed after the history row is
 * added and rolled back if any step throws. AtualizaSetor moves a realized record to another
 * sector code, flags related records for reprocessing, and either keeps or deletes the linked
 * cumprimento.
 */
using System;
using System.Data;
using System.Linq;
using System.Transactions;
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Contexto.RD.Repositorios.Listagens;
using InfraEstrutura.Dapper;
using Contexto.RD.Interceptors;
using Contexto.RD.Tipos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Logger;
using InfraEstrutura.Geral.CQRS.Comando.Mapear.Attributes;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public partial class RecuperarRdOriginalAutomaticaManipuladorComando : ManipuladorComandoGenerico<RecuperarRdOriginalAutomaticaComando, ContextoRD>
    {
        /// <summary>
        /// Supplies the connection on which ExecutarComando begins its own transaction, and runs
        /// the raw SQL block in AtualizaSetor.
        /// </summary>
        private readonly IRepositoryDapper repositoryDapper;

        /// <summary>
        /// The base context is set up as transactional at Serializable isolation; ExecutarComando
        /// also begins a transaction on the Dapper connection itself.
        /// </summary>
        public RecuperarRdOriginalAutomaticaManipuladorComando(IContextoComandoDominio<ContextoRD> contexto, IRepositoryDapper repositoryDapper)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable) =>
                this.repositoryDapper = repositoryDapper;

        /// <summary>
        /// Succeeds only when the record exists and every step up to Commit completes; otherwise
        /// control falls through to the failure response at the end.
        /// </summary>
        public override IRespostaComando ExecutarComando(RecuperarRdOriginalAutomaticaComando comando)
        {

            using (var connection = repositoryDapper.Connection)
            {
                connection.Open();
                // Declared outside the try so that catch and finally can roll back and dispose it.
                var transaction = connection.BeginTransaction();

                try
                {
                    // Null when no record has that code; in that case nothing is changed and
                    // nothing is committed.
                    var setorRealizado = Repositorio.CarregarPorCodigo<SetorRealizado>(comando.CodigoSetorRealizado);

                    if (setorRealizado != null)
                    {
                        // Runs before the status change, so the saved record has no active manual
                        // entries left linked to it.
                        ApagarSetoresManuais(setorRealizado.Codigo);

                        // Gets the same open connection and transaction that are committed or
                        // rolled back below.
                        BuscarSetorOriginal(setorRealizado, transaction, connection);

                        // Status and processed flag are stored as enum description strings, not as
                        // enum values.
                        setorRealizado.Status = StatusSetorRealizado.PendenteCorrecaoTarefaRdNaoRealizada.GetEnumDescription();
                        setorRealizado.Processado = ProcessadoFlagSetorRealizado.NaoProcessado.GetEnumDescription();

                        Repositorio.Atualizar(setorRealizado);

                        // Adiciona historico
                        var historico = new SetorManualHistorico
                        {
                            CodigoSetorManual = null,
                            CodigoSetorRealizado = setorRealizado.Codigo,
                            CodigoUsuario = comando.CodigoUsuario,
                            NomeUsuario = comando.NomeUsuario,
                            DataHora = DateTime.Now,
                            Homologado = TiposLogicos.Nao,
                            Tipo = TiposHistoricos.Recuperar
                        };

                        // The history row has no CodigoSetorManual because it records an action on
                        // the realized record itself, and it starts with Homologado set to Nao.
                        Repositorio.Adicionar(historico);

                        // Commit is the last step, so a throw anywhere above it goes to the catch
                        // and nothing is committed.
                        transaction.Commit();

                        return new RespostaComandoGenerico<string>
                        {
                            IsSucesso = true,
                            Mensagem = "OK",
                            Resposta = "Nenhum procedimento a executar a partir daqui!"
                        };
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and not rethrown, so control continues to the
                    // failure response below.
                    transaction.Rollback();
                    Logger.LogError(e);
                }
                finally
                {
                    // Finally also runs after the return inside the try, so the transaction is
                    // disposed and the connection closed on success as well.
                    transaction.Dispose();
                    connection.Close();
                }
            }

            // Reached both when the record is null and after a caught exception, so the message
            // reports not found in either case.
            return new RespostaComandoGenerico<string>
            {
                IsSucesso = false,
                Mensagem = "ERRO",
                Resposta = $"Setor Realizado não encontrado - código: {comando.CodigoSetorRealizado}"
            };
        }

        /// <summary>
        /// Sets the new sector code and cumprimento link on setorRealizado but never saves that
        /// record itself; the caller must call Atualizar on it.
        /// </summary>
        private void AtualizaSetor(SetorRealizado setorRealizado, int codigoSetorNovo, IDbTransaction transaction, IDbConnection connection)
        {
            // Example: moving record 10 from sector 3 to sector 5 with date D selects every other
            // record dated D in sector 3 or sector 5.
            var setoresRealizadosParaReprocessar =
                Repositorio.CarregarTodos<SetorRealizado>()
                           .AsQueryable()
                           .Where(x => (x.CodigoSetor == setorRealizado.CodigoSetor || x.CodigoSetor == codigoSetorNovo) &&
                                       x.DataExecucao == setorRealizado.DataExecucao &&
                                       x.Codigo != setorRealizado.Codigo)
                           .ToList();

            // Atualiza o flag de processado para N para os registros novos
            setoresRealizadosParaReprocessar?.ForEach(x =>
            {
                x.Processado = ProcessadoFlagSetorRealizado.NaoProcessado.GetEnumDescription();
                // Each of those records is saved with its processed flag reset, so both sectors
                // are processed again for that date.
                Repositorio.Atualizar(x);
            });

            // Atualiza o setor realizado
            setorRealizado.CodigoSetor = codigoSetorNovo;

            // Ajusta o setor cumprimento, e os setores realizados que tiverem este setor cumprimento referenciado
            if (setorRealizado.CodigoSetorCumprimento != null)
            {
                // Only runs when the record is linked to a cumprimento; the load can still return
                // null, in which case nothing is removed.
                var setoresCumprimento = Repositorio.CarregarPorCodigo<SetorCumprimento>(setorRealizado.CodigoSetorCumprimento.Value);

                if (setoresCumprimento != null)
                {
                    // Other realized records that share the same cumprimento; while any exist, the
                    // cumprimento is kept.
                    var setoresRealizadosPorCumprimento =
                        Repositorio.CarregarTodos<SetorRealizado>()
                                   .AsQueryable()
                                   .Where(x => x.CodigoSetorCumprimento == setoresCumprimento.Codigo &&
                                               x.Codigo != setorRealizado.Codigo)
                                   .ToList();

                    // Verifica se há outros registros além do que está sendo desfeito recalculado e apenas atualiza se sim.
                    if (setoresRealizadosPorCumprimento != null && setoresRealizadosPorCumprimento.Any())
                    {
                        // Drops records that were already flagged above, so that none is updated
                        // twice.
                        if (setoresRealizadosParaReprocessar != null && setoresRealizadosParaReprocessar.Any())
                            setoresRealizadosPorCumprimento = setoresRealizadosPorCumprimento
                                                                .Where(x => !setoresRealizadosParaReprocessar.Select(y => y.Codigo).Contains(x.Codigo))
                                                                .ToList();

                        setoresRealizadosPorCumprimento?.ForEach(x =>
                        {
                            x.Processado = ProcessadoFlagSetorRealizado.NaoProcessado.GetEnumDescription();
                            Repositorio.Atualizar(x);
                        });


                    }
                    else
                    {
                        // When no other record uses the cumprimento, this block unlinks this
                        // record and then deletes the dependents before the cumprimento itself:
                        // its pacman rows, the pacman rows of each of its inconformidades, the
                        // inconformidades, and finally the cumprimento row.
                        var sql = $@"EXECUTE BLOCK
                                     AS
                                     DECLARE VARIABLE CODIGOINCONFORMIDADE DM_INTEIRO;
                                     BEGIN
                                       UPDATE SETORES_REALIZADOS SET CODIGO_SETORES_CUMPRIMENTO = NULL WHERE CODIGO = {setorRealizado.Codigo};
                                       DELETE FROM SETORES_CUMPRIMENTO_PACMAN SCP WHERE SCP.CODIGOCUMPRIMENTO = {setoresCumprimento.Codigo};
                                     
                                       FOR
                                         SELECT CODIGO FROM SETORES_INCONFORMIDADES SI 
                                         WHERE SI.CODIGOCUMPRIMENTO = {setoresCumprimento.Codigo} INTO :CODIGOINCONFORMIDADE
                                       DO
                                       BEGIN
                                         DELETE FROM SETORES_INCONFORM_PACMAN SIP WHERE SIP.CODIGOINCONFORMIDADE = :CODIGOINCONFORMIDADE;
                                       END
                                     
                                       DELETE FROM SETORES_INCONFORMIDADES SI WHERE SI.CODIGOCUMPRIMENTO = {setoresCumprimento.Codigo};
                                       DELETE FROM SETORES_CUMPRIMENTO SC WHERE SC.CODIGO = {setoresCumprimento.Codigo};
                                     END";

                        // Runs on the caller's connection and transaction, so the deletes commit
                        // or roll back together with the rest of the work.
                        repositoryDapper.ExecuteWithTransaction(sql, connection, transaction);
                    }
                }
            }

            // Busca o cumprimento existente para o setor e a data de execução
            var setorCumprimento = Repositorio.CarregarTodos<SetorCumprimento>()
                                              .AsQueryable()
                                              .FirstOrDefault(x => x.DataCumprimento == setorRealizado.DataExecucao && x.CodigoSetor == setorRealizado.CodigoSetor);

            // CodigoSetor was changed above, so this looks up a cumprimento for the new sector and
            // date; it becomes null when none exists, and the first match is taken when there are
            // several.
            setorRealizado.CodigoSetorCumprimento = setorCumprimento?.Codigo;
            setorRealizado.Processado = ProcessadoFlagSetorRealizado.NaoProcessado.GetEnumDescription();
        }

        /// <summary>
        /// Deletion here only sets Apagado flags; no rows are removed.
        /// </summary>
        private void ApagarSetoresManuais(int codigoSetorRealizado)
        {
            // Only entries linked to this realized record that are not already marked as deleted.
            var setoresManuais =
                Repositorio.CarregarTodos<SetorManual>()
                           .AsQueryable()
                           .Where(r =>
                                    r.CodigoSetorRealizado != null &&
                                    r.CodigoSetorRealizado == codigoSetorRealizado &&
                                    r.Apagado == TiposLogicos.Nao)
                           .ToList();

            if (setoresManuais != null && setoresManuais.Count > 0)
            {
                foreach (var setorManual in setoresManuais)
                {
                    setorManual.Apagado = TiposLogicos.Sim;

                    // Active apontamentos of the current manual entry, each of which is flagged
                    // and saved before the entry itself.
                    var setoresManuaisApontamento =
                        Repositorio.CarregarTodos<SetorManualApontamento>()
                                   .AsQueryable()
                                   .Where(r =>
                                            r.CodigoSetorManual == setorManual.Codigo &&
                                            r.Apagado == TiposLogicos.Nao)
                                   .ToList();

                    if (setoresManuaisApontamento != null && setoresManuaisApontamento.Count > 0)
                    {
                        foreach (var setorApontamento in setoresManuaisApontamento)
                        {
                            setorApontamento.Apagado = TiposLogicos.Sim;
                            Repositorio.Atualizar(setorApontamento);
                        }
                    }

                    Repositorio.Atualizar(setorManual);

                    // Coletas of the manual entry are loaded through a specification and get
                    // Apagado set to the literal "T".
                    var setorManualColeta = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarSetorManualColetaPorCodigoSetorManual(setorManual.Codigo)).ToList();
                    setorManualColeta?.ForEach(x =>
                    {
                        x.Apagado = "T";
                        Repositorio.Atualizar(x);
                    });
                }
            }
        }

    }
}
