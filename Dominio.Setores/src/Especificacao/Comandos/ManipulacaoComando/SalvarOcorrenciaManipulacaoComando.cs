/*
 * Saves an occurrence for a sector fulfilment together with the per-stretch justifications
 * attached to it. Executar looks up an existing Ocorrencia by CodigoSetorCumprimento, copies the
 * command onto it or onto a new one, and saves it. It then either updates the stored
 * OcorrenciaPacman rows or inserts new ones through the two private helpers. All repositories
 * share the injected context, the sequence runs under a per-instance lock, and errors are logged
 * and returned as a failed RespostaComando.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using InfraEstrutura;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Extensoes;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using Dominio.Setores.Especificacao.Comandos;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using System.Linq;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Text;
using Dominio.Setores.ObjetoValor;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class SalvarOcorrenciaManipulacaoComando : IManipuladorComando<SalvarOcorrenciaComando>, IDisposable
    {
        #region [ Campos ]

        private readonly IContextoComandoDominio<ContextoSetores> _contexto;

        /// <summary>
        /// The lock object belongs to the instance, so it serializes concurrent calls only when
        /// they are made on the same handler.
        /// </summary>
        private readonly object syncObj = new object();

        #endregion
        #region [ Construtores ]
        public SalvarOcorrenciaManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;

            // Registers the AutoMapper map that Executar relies on to copy matching command
            // properties onto Ocorrencia; it runs on every construction.
            Mapper.CreateMap<SalvarOcorrenciaComando, Ocorrencia>();
        }
        #endregion

        #region [ Métodos ]

        #region [ Publicos ]

        public object Executar(SalvarOcorrenciaComando comando)
        {
            try
            {
                var repositorio = new RepositorioComandoDominio<Ocorrencia, ContextoSetores>(_contexto);

                Ocorrencia ocorrenciaEditar = null;

                lock (syncObj)
                {
                    // Eager-loads OcorrenciaPacmans so the branch below can tell whether stretch
                    // justifications already exist; only the first matching occurrence is used.
                    ocorrenciaEditar = repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarOcorrenciaPorSetorCumprimento(comando.CodigoSetorCumprimento),
                    o => o.OcorrenciaPacmans).FirstOrDefault();

                    if (ocorrenciaEditar == null)
                        ocorrenciaEditar = new Ocorrencia();

                    // Whether it was loaded or is new, the occurrence is overwritten from the
                    // command, gets CodigoAlarme set explicitly, and is reset to status "P" on
                    // every save.
                    Mapper.Map(comando, ocorrenciaEditar);
                    ocorrenciaEditar.CodigoAlarme = comando.CodigoAlarme;
                    ocorrenciaEditar.Status = "P";

                    // A positive Codigo marks an occurrence that is already stored, so it is
                    // updated; otherwise it is added.
                    if (ocorrenciaEditar.Codigo > 0)
                        repositorio.Atualizar(ocorrenciaEditar);
                    else
                        repositorio.Adicionar(ocorrenciaEditar);

                    // Saved before the stretches so that a new occurrence has its key, which the
                    // helpers write into CodigoOcorrencia; if Codigo is still not positive, the
                    // stretches are skipped.
                    repositorio.SaveChanges();

                    // A null JustificativasTrechos makes ToList throw, and the general catch turns
                    // that into a failed response; an empty sequence simply skips the stretch
                    // handling.
                    if (comando.JustificativasTrechos.ToList().Count > 0 && ocorrenciaEditar.Codigo > 0)
                    {
                        // Existing rows go through the update helper, which matches them by
                        // stretch code; when there are none, every valid justification is
                        // inserted.
                        if (ocorrenciaEditar.OcorrenciaPacmans != null && ocorrenciaEditar.OcorrenciaPacmans.Count > 0)
                        {
                            AtualizarJustificativasOcorrencias(comando.JustificativasTrechos, ocorrenciaEditar);
                        }
                        else
                        {
                            SalvarJustificativasOcorrencias(comando.JustificativasTrechos, ocorrenciaEditar);
                        }
                    }
                }

                return new RespostaComando { Objeto = ocorrenciaEditar, MensagemSucesso = "Ocorrência salva com sucesso", Sucesso = true, };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Collects every entity and property validation message into one logged exception,
                // while the caller only gets the generic error text.
                var builder = new StringBuilder();
                foreach (var eve in e.EntityValidationErrors)
                {
                    builder.Append(string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", eve.Entry.Entity.GetType().Name, eve.Entry.State));
                    foreach (var ve in eve.ValidationErrors)
                    {
                        builder.Append("- Propriedade: \"" + ve.PropertyName + "\", Erro: \"" + ve.ErrorMessage + "\"");
                    }
                }
                Logger.Error(new Exception(builder.ToString()));

                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar ocorrencias." };
            }
            catch (Exception e)
            {
                Logger.Error(e);

                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar ocorrencias." };
            }
        }
        #endregion

        #region [ Privados ]
        /// <summary>
        /// Inserts a row only for stretches whose selected justification parses to a positive
        /// integer. For example, "12" becomes 12 and is added, while "0", "" and "abc" are skipped.
        /// </summary>
        private void SalvarJustificativasOcorrencias(IEnumerable<Dominio.Setores.ObjetoValor.Pacman> justificativasTrechos, Ocorrencia ocorrencia)
        {
            var repositorio = new RepositorioComandoDominio<OcorrenciaPacman, ContextoSetores>(_contexto);

            foreach (var trecho in justificativasTrechos)
            {
                int? codJustificativa;

                if (!int.TryParse(trecho.JustificativaTrechoSelecionada, out var j))
                    codJustificativa = null;
                else codJustificativa = j;

                // With a null code the lifted comparison is false, so unparsable values are
                // dropped here.
                if (codJustificativa > 0)
                {
                    var novoOcorrenciaPacman = new OcorrenciaPacman
                    {
                        CodigoTrecho = trecho.Codigo,
                        CodigoJustificativaTabVertical = codJustificativa,
                        CodigoOcorrencia = ocorrencia.Codigo,
                        Observacao = trecho.Observacao,
                        DescricaoJustificativa = trecho.DescricaoJustObservacao
                    };

                    repositorio.Adicionar(novoOcorrenciaPacman);
                }
            }

            // One SaveChanges call persists all inserted rows together after the loop.
            repositorio.SaveChanges();
        }
        /// <summary>
        /// Unlike SalvarJustificativasOcorrencias, this helper makes no positive check. A zero code
        /// is stored as 0 and an unparsable one as null, on both updated and new rows. Stored rows
        /// whose stretch is absent from the input stay unchanged.
        /// </summary>
        private void AtualizarJustificativasOcorrencias(IEnumerable<Dominio.Setores.ObjetoValor.Pacman> justificativasTrechos, Ocorrencia ocorrencia)
        {
            var repositorio = new RepositorioComandoDominio<OcorrenciaPacman, ContextoSetores>(_contexto);

            foreach (var trecho in justificativasTrechos)
            {
                int? codJustificativa;

                if (!int.TryParse(trecho.JustificativaTrechoSelecionada, out var j))
                    codJustificativa = null;
                else codJustificativa = j;

                // SingleOrDefault throws if two stored rows share the same CodigoTrecho, and that
                // exception reaches the catch blocks in Executar.
                OcorrenciaPacman registroJustificado = ocorrencia.OcorrenciaPacmans.SingleOrDefault(op => op.CodigoTrecho == trecho.Codigo);
            
                if(registroJustificado != null)
                {
                    registroJustificado.CodigoJustificativaTabVertical = codJustificativa;
                    registroJustificado.Observacao = trecho.Observacao;
                    registroJustificado.DescricaoJustificativa = trecho.DescricaoJustObservacao;
                    repositorio.Atualizar(registroJustificado);
                }
                else
                {
                    var novoOcorrenciaPacman = new OcorrenciaPacman
                    {
                        CodigoTrecho = trecho.Codigo,
                        CodigoJustificativaTabVertical = codJustificativa,
                        CodigoOcorrencia = ocorrencia.Codigo,
                        Observacao = trecho.Observacao,
                        DescricaoJustificativa = trecho.DescricaoJustObservacao
                    };

                    repositorio.Adicionar(novoOcorrenciaPacman);
                }
            }

            // Updates and inserts are saved together in one call.
            repositorio.SaveChanges();
        }

        #endregion

        /// <summary>
        /// Opens a TransactionScope over the context; the caller commits it.
        /// </summary>
        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            return new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoSetores>(_contexto, isolationLevel);
        }

        /// <summary>
        /// True while an ambient transaction, such as the scope BeginTransaction opens, is active on this thread.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return System.Transactions.Transaction.Current != null;
        }

        /// <summary>
        /// Disposes the injected context, which every repository this handler creates depends on.
        /// </summary>
        public void Dispose()
        {
            if(_contexto != null)
                _contexto.Dispose();
        }
        #endregion

    }
}
