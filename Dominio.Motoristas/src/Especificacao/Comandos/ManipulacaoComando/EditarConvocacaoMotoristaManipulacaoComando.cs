/*
 * Replaces the three call dates of one driver summons, recomputes its reference date from them,
 * then saves and returns the entity. The summons is loaded with its ListaConvocacoesAlarmes
 * through the injected context. The whole read-modify-save runs under a per-instance lock. The
 * handler owns the context and any transaction from BeginTransaction, and releases both in
 * Dispose.
 */
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{

    [ActiveClassUnityCommandHandler]
    public class EditarConvocacaoMotoristaManipulacaoComando : IManipuladorComando<EditarConvocacaoMotoristaComando>, IDisposable
    {

        #region Propriedades em memória

        IContextoComandoDominio<ContextoMotoristas> _contextoAtual = null;
        IContextoTransacao _transacao = null;
        object sync = new object();

        #endregion

        #region Construtores e Destrutores
        public EditarConvocacaoMotoristaManipulacaoComando(IContextoComandoDominio<ContextoMotoristas> contexto)
        {
            _contextoAtual = contexto;
        }

        #endregion

        #region Métodos Públicos
        public object Executar(EditarConvocacaoMotoristaComando comando)
        {
            lock (sync)
            {
                RepositorioComandoDominio<ConvocacaoMotorista, ContextoMotoristas> repositorioEditarConvocacaoMotorista = new RepositorioComandoDominio<ConvocacaoMotorista, ContextoMotoristas>(_contextoAtual);

                // The summons must exist: with no match, FirstOrDefault yields null and the first
                // assignment below throws a NullReferenceException, which is not caught here.
                var convocacao = repositorioEditarConvocacaoMotorista.CarregarPorEspecificacoes(EspecificacaoConvocacaoMotorista.CarregarConvocacaoPorCodigo(comando.CodigoConvocacao),
                    x => x.ListaConvocacoesAlarmes).FirstOrDefault();

                // Each conditional yields the command value unchanged, so a null in the command
                // clears the stored date.
                convocacao.DataPrimeiraChamada = comando.DataPrimeiraChamada == null ? (DateTime?)null : comando.DataPrimeiraChamada;
                convocacao.DataSegundaChamada = comando.DataSegundaChamada == null ? (DateTime?)null : comando.DataSegundaChamada;
                convocacao.DataTerceiraChamada = comando.DataTerceiraChamada == null ? (DateTime?)null : comando.DataTerceiraChamada;

                // The reference date is the highest-numbered call that has a value: with first and
                // second set and third null it takes the second; with all three null it becomes
                // null.
                if (comando.DataTerceiraChamada.HasValue)
                    convocacao.DataReferencia = comando.DataTerceiraChamada;
                else if (comando.DataSegundaChamada.HasValue)
                    convocacao.DataReferencia = comando.DataSegundaChamada;
                else
                    convocacao.DataReferencia = comando.DataPrimeiraChamada;

                // Update and save run together, so the new dates and the reference date are
                // written in a single save.
                repositorioEditarConvocacaoMotorista.Atualizar(convocacao);
                repositorioEditarConvocacaoMotorista.SaveChanges();

                return new RespostaComando()
                {
                    Objeto = convocacao,
                    Sucesso = true
                };
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<ContextoMotoristas>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion
    }

}
