/*
 * Closes one driver summons. It copies the attendance date, notes, action taken and closing
 * duration from the command, stamps the closing moment and marks the summons finalized, then saves
 * and returns the entity. The lookup, changes and save run under a per-instance lock on the
 * context injected at construction. The handler owns that context and disposes it along with any
 * transaction it opened.
 */
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Enumeradores;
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
    public class FinalizarConvocacaoMotoristaManipulacaoComando : IManipuladorComando<FinalizarConvocacaoMotoristaComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoMotoristas> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private readonly object sync = new object();

        /// <summary>
        /// Inicializa os dados do objeto
        /// </summary>
        public FinalizarConvocacaoMotoristaManipulacaoComando(IContextoComandoDominio<ContextoMotoristas> contexto)
        {
            _contextoAtual = contexto;
        }

        /// <summary>
        /// Executa o comando para finalizar uma convocação
        /// </summary>
        public object Executar(FinalizarConvocacaoMotoristaComando comando)
        {
            lock (sync)
            {
                var repositorioFinalizarConvocacaoMotorista = new RepositorioComandoDominio<ConvocacaoMotorista, ContextoMotoristas>(_contextoAtual);

                // The summons must exist; when the code matches nothing, convocacao is null and
                // the next assignment throws a NullReferenceException to the caller.
                var convocacao =
                    repositorioFinalizarConvocacaoMotorista.CarregarPorEspecificacoes(
                            EspecificacaoConvocacaoMotorista.CarregarConvocacaoPorCodigo(comando.CodigoConvocacao),
                            x => x.ListaConvocacoesAlarmes)
                        .FirstOrDefault();

                convocacao.DataComparecimento = comando.DataComparecimento;
                convocacao.Observacao = comando.Observacao;
                convocacao.ProvidenciaTomada = comando.ProvidenciaTomada;
                // The closing time comes from the server's local clock at execution, not from the
                // command, and TempoFechamentoConvocacao below is copied as sent rather than
                // derived from it.
                convocacao.DataFechamento = DateTime.Now;
                // Stores the text returned by Descricao for ConvocacaoFinalizada.Sim, not the enum
                // value itself.
                convocacao.Finalizado = ConvocacaoFinalizada.Sim.Descricao();
                convocacao.TempoFechamentoConvocacao = comando.TempoFechamentoConvocacao;
                

                repositorioFinalizarConvocacaoMotorista.Atualizar(convocacao);
                repositorioFinalizarConvocacaoMotorista.SaveChanges();
                return new RespostaComando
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

        /// <summary>
        /// Finaliza o desenpenho dos processos vinculados a classe 
        /// </summary>
        public void Dispose()
        {
            // The null-conditional calls let Dispose skip a transaction that was never begun; the
            // transaction is disposed before the context it was created on.
            _transacao?.Dispose();
            _contextoAtual?.Dispose();
        }
    }
}
