/*
 * Handles the command that reopens a driver convocação. Executar works through a
 * ConvocacaoMotorista repository over the injected context. It refuses when the driver already has
 * a convocação returned by CarregarConvocacoesMotorista, when the target is invalid with only
 * invalid alarms, or when all its alarms are deleted. Otherwise it clears the closing data, marks
 * the convocação valid and saves. Refusals come back as a RespostaComando with Sucesso false;
 * Executar has no try/catch, so unexpected errors propagate.
 */
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Especificacao.Comandos;
using Dominio.Motoristas.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Entity;
using System.Linq;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class ReativarConvocacaoManipulacaoComando : IManipuladorComando<ReativarConvocacaoComando>, IDisposable
    {
        /// <summary>
        /// Locking on this instance field serializes calls only on the same handler instance, not
        /// across instances.
        /// </summary>
        private object sync = new object();
        private IContextoComandoDominio<Contexto.Motoristas.DB.ContextoMotoristas> _contextoAtual = null;
        private IContextoTransacao _transacao = null;

        #region Construtores

        public ReativarConvocacaoManipulacaoComando(IContextoComandoDominio<Contexto.Motoristas.DB.ContextoMotoristas> contexto)
        {
            _contextoAtual = contexto;
        }

        #endregion Construtores

        #region Métodos Públicos

        public object Executar(ReativarConvocacaoComando comando)
        {
            lock (sync)
            {
                var repConvocacao = new RepositorioComandoDominio<ConvocacaoMotorista, Contexto.Motoristas.DB.ContextoMotoristas>(_contextoAtual);
                var espConvocacaoPorCodigoMotorista = EspecificacaoConvocacaoMotorista.CarregarConvocacoesMotorista(comando.CodigoMotorista);
                var listaConvocacoes = repConvocacao.CarregarPorEspecificacoes(espConvocacaoPorCodigoMotorista);

                // Any convocação that the specification returns for this driver blocks
                // reactivation, with a message that one is already open.
                if (listaConvocacoes.Count() > 0)
                {
                    return new RespostaComando
                    {
                        Sucesso = false,
                        MensagemErro = "Já existe uma convocação em aberto para este motorista."
                    };
                }

                var espConvocacaoPorCodigo = EspecificacaoConvocacaoMotorista.CarregarConvocacaoPorCodigo(comando.CodigoConvocacao);
                // Requests ListaConvocacoesAlarmes with the entity because both checks below count
                // its alarms.
                var convocacao = repConvocacao.CarregarPorEspecificacoes(espConvocacaoPorCodigo, c => c.ListaConvocacoesAlarmes).FirstOrDefault();

                if (convocacao.Status == StatusConvocacao.Invalida.Descricao() && convocacao.ListaConvocacoesAlarmes != null &&
                    convocacao.ListaConvocacoesAlarmes.Where(l => l.Status == StatusConvocacao.Invalida.Descricao()).Count() == convocacao.ListaConvocacoesAlarmes.Count)
                {
                    return new RespostaComando
                    {
                        Sucesso = false,
                        MensagemErro = "A convocação selecionada está invalida e possui somente alarmes inválidos."
                    };
                }

                // This applies whether the convocação is valid or invalid: if every alarm has
                // status D, reactivation is refused. An empty alarm list matches too, because 0
                // equals 0.
                if (convocacao.ListaConvocacoesAlarmes.Count() == convocacao.ListaConvocacoesAlarmes.Where(w => w.Status == StatusAlarme.Deletado.Descricao()).Count())
                {
                    return new RespostaComando
                    {
                        Sucesso = false,
                        MensagemErro = "Não é possivel reativar essa convocação pois todos os seus alarmes foram deletados(reprocessados)"
                    };
                }

                // Clears DataFechamento and writes F and V before the single SaveChanges persists
                // all three fields.
                convocacao.DataFechamento = null;
                convocacao.Finalizado = ConvocacaoFinalizada.Nao.Descricao();
                convocacao.Status = StatusConvocacao.Valida.Descricao();
                repConvocacao.Atualizar(convocacao);

                repConvocacao.SaveChanges();

                return new RespostaComando
                {
                    Objeto = convocacao,
                    Sucesso = true
                };
            }
        }

        /// <summary>
        /// Wraps the same context in a transaction at the given isolation level, ReadUncommitted by
        /// default. The handler keeps it so that Dispose releases it and PossuiTransacaoAberta
        /// reports true.
        /// </summary>
        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<Contexto.Motoristas.DB.ContextoMotoristas>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Disposes the transaction before the context it was built on; the handler must not be
        /// used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion Métodos Públicos
    }
}
