/*
 * Applies a TratarAlarmeComando to every alarm code it lists: each VeiculoAlarme is loaded,
 * overwritten from the command through AutoMapper, marked for update and collected. The updates
 * are saved with one repository commit inside a transaction opened by BeginTransaction. The
 * collected alarms are returned in a successful RespostaComando, and failures are logged and
 * returned as a failed response.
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
using System.Threading.Tasks;
using InfraEstrutura.Geral.CQRS;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class TratarAlarmeManipulacaoComando : IManipuladorComando<TratarAlarmeComando>, IDisposable
    {
        #region [ Campos ]

        private readonly IContextoComandoDominio<ContextoSetores> _contexto;

        /// <summary>
        /// Serializes the parallel loop's access to the shared repository and to the result list, a
        /// List&lt;T&gt; that is not thread-safe.
        /// </summary>
        private readonly object syncObj = new object();

        #endregion
        #region [ Construtores ]
        public TratarAlarmeManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;

            Mapper.CreateMap<TratarAlarmeComando, VeiculoAlarme>();
        }
        #endregion

        #region [ Métodos ]

        #region [ Publicos ]

        public object Executar(TratarAlarmeComando comando)
        {
            try
            {
                var lstVeiculos = new List<VeiculoAlarme>();
                var repositorio = new RepositorioComandoDominio<VeiculoAlarme, ContextoSetores>(_contexto);

                // The ReadUncommitted argument has no effect here, because BeginTransaction does
                // not pass it on.
                using (var transacao = BeginTransaction(System.Transactions.IsolationLevel.ReadUncommitted))
                {
                    // Iterations run on several threads, but the whole body sits inside the lock,
                    // so alarms are loaded, mapped and updated one at a time, in no fixed order.
                    Parallel.ForEach(comando.Codigos, (codigo) =>
                    {
                        lock (syncObj)
                        {
                            VeiculoAlarme alarmeTratar = repositorio.CarregarPorCodigo(codigo);
                            Mapper.Map(comando, alarmeTratar);
                            repositorio.Atualizar(alarmeTratar);

                            // Only alarms that were found are added to the list returned as
                            // Objeto.
                            if (alarmeTratar != null)
                                lstVeiculos.Add(alarmeTratar);
                        }
                    });

                    // All updates are saved in one call before the transaction commits; an
                    // exception before transacao.Commit skips the commit and falls through to the
                    // catch blocks.
                    repositorio.Commit(saveChanges: true);
                    transacao.Commit();

                }

                return new RespostaComando { Objeto = lstVeiculos, MensagemSucesso = "Tratamento do(s) alarmes efetuado com sucesso.", Sucesso = true };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Joins every validation message into one logged exception; the caller only
                // receives the generic error text.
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

                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao efetuar o tratamento de alarmes." };
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao efetuar o tratamento de alarmes." };
            }
        }

        /// <summary>
        /// True while an ambient transaction, such as the scope BeginTransaction opens, is active on this thread.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return System.Transactions.Transaction.Current != null;
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // Every transaction this returns runs at Serializable, whatever isolationLevel is
            // given.
            return new ContextoTransacao<ContextoSetores>(_contexto, System.Transactions.IsolationLevel.Serializable); ;
        }
        #endregion

        #endregion
    }
}
