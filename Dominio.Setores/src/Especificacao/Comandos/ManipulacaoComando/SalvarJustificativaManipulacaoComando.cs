/*
 * Creates or updates a contestation justification. A positive Codigo updates the stored row's
 * justification code, note, user and timestamp. Otherwise the command's object is inserted with
 * the user, the current time and a false Apagado flag. Either way one SaveChanges runs, and the
 * command's Justificativa object is returned.
 */
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class SalvarJustificativaManipulacaoComando : IManipuladorComando<SalvarJustificativaComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        private readonly object syncObj = new object();

        public SalvarJustificativaManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(SalvarJustificativaComando comando)
        {
            lock (syncObj)
            {
                var repositorio = new RepositorioComandoDominio<ContestacaoJustificativa, ContextoSetores>(_contexto);

                // A Codigo of zero or below means a new record; a positive code must refer to an
                // existing row.
                if (comando.Justificativa.Codigo > 0)
                {
                    // Updates go to the loaded entity, and comando.Justificativa is not changed on
                    // this path. The returned object therefore still holds the caller's values,
                    // not the stored DataHora or user.
                    var justifica = repositorio.CarregarPorCodigo(comando.Justificativa.Codigo);
                    justifica.CodigoJustificativa = comando.Justificativa.CodigoJustificativa;
                    justifica.Observacao = comando.Justificativa.Observacao;
                    justifica.CodigoUsuario = comando.CodigoUsuario;
                    justifica.DataHora = DateTime.Now;

                    repositorio.Atualizar(justifica);
                }
                else
                {
                    comando.Justificativa.CodigoUsuario = comando.CodigoUsuario;
                    comando.Justificativa.DataHora = DateTime.Now;
                    // New records start not deleted.
                    comando.Justificativa.Apagado = TiposLogicos.Falso;

                    // The command's own object is added, so after the save it is the persisted
                    // entity that gets returned.
                    repositorio.Adicionar(comando.Justificativa);
                }
                repositorio.SaveChanges();

                return new RespostaComando { Objeto = comando.Justificativa, Sucesso = true };
            }
        }

        /// <summary>
        /// Disposes the shared context, so the handler must not run commands afterwards.
        /// </summary>
        public void Dispose()
        {
            if(_contexto != null)
                _contexto.Dispose();
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
