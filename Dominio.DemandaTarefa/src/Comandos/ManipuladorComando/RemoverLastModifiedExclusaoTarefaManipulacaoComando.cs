/*
 * Deletes the FiscolAppLastModified entries of one task for one modification type. The matching
 * entries are loaded through a specification, removed one at a time and saved with a single
 * SaveChanges. Nothing is removed unless the command has a positive CodigoTarefa and a
 * TipoInformacao value; without them the call still reports success. Validation errors are
 * gathered into one logged message, and both those and any other exception become a failure
 * response naming the task and type.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Dominio.DemandaTarefa.ComandosHandlers.Comandos;
using Dominio.DemandaTarefa.Especificacao;
using Infraestrutura.Geral.Helper.Linq;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class RemoverLastModifiedExclusaoTarefaManipulacaoComando : InfraEstrutura.Geral.IManipuladorComando<RemoverLastModifiedExclusaoTarefaComando>
    {
        /// <summary>
        /// Injected context wrapped by the repository built in Executar and released by Dispose.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public RemoverLastModifiedExclusaoTarefaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(RemoverLastModifiedExclusaoTarefaComando comando)
        {
            try
            {
                var repositorio = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(_contexto);

                // Both values are required: a code of 0 or less, or a null type, skips the lookup
                // entirely.
                if (comando.CodigoTarefa > 0 && comando.TipoInformacao != null)
                {
                    // ToList reads all matches first, so the removals below work over a fixed list
                    // rather than the live query.
                    List<FiscolAppLastModified> collection = repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarPorTarefaETipoModificacao(comando.CodigoTarefa, comando.TipoInformacao.Value)).ToList();

                    if (collection != null)
                        collection.ForEach(x => { repositorio.Remover(x); });
                }

                // Called on both paths; when the guard skipped the lookup, there are no removals
                // to save.
                repositorio.SaveChanges();

                return new RespostaComando() { Objeto = null, MensagemSucesso = "LastModified Removidos!", Sucesso = true };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Log text: for each entity, a header with its type name and state, followed by
                // one "- Propriedade: ..., Erro: ..." part per invalid property.
                string retorno = string.Empty;

                foreach (var errors in dbEx.EntityValidationErrors)
                {
                    retorno =
                        string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                        errors.Entry.Entity.GetType().Name,
                        errors.Entry.State);

                    foreach (var erro in errors.ValidationErrors)
                        retorno += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", erro.PropertyName, erro.ErrorMessage);
                }

                Logger.Error(new Exception(retorno));
                // A null TipoInformacao is formatted as empty text in this message.
                return new RespostaComando() { Sucesso = false, MensagemErro = string.Format("Erro ao remover last modified para a tarefa {0}, do Tipo {1}", comando.CodigoTarefa, comando.TipoInformacao) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any other exception is logged as is and gets the same message as a validation
                // failure.
                return new RespostaComando() { Sucesso = false, MensagemErro = string.Format("Erro ao remover last modified para a tarefa {0}, do Tipo {1}", comando.CodigoTarefa, comando.TipoInformacao) };
            }
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
