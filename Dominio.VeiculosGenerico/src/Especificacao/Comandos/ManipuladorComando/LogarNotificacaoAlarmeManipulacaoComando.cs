/*
 * Records which alarms a user saw when opening a vehicle's alarm event notification. The summary
 * entries for the vehicle and event supply the alarm codes. One log row is added per distinct
 * code, with the user and the command's timestamp, and the response carries how many rows were
 * added. There is no try/catch, so exceptions propagate out of ExecutarComando.
 */
using Contexto.VeiculosGenerico.DB;
using Contexto.VeiculosGenerico.Entidades;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;
using InfraEstrutura.Geral;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class LogarNotificacaoAlarmeManipulacaoComando : ManipuladorComandoGenerico<LogarNotificacaoAlarmeComando, ContextoVeiculosGenerico>
    {
        public LogarNotificacaoAlarmeManipulacaoComando(IContextoComandoDominio<ContextoVeiculosGenerico> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.RepositorioTransacao, IsolationLevel.Serializable)
        {
        }

        #region Metodo sobrescrito

        /// <summary>
        /// Registra a abertura da notificação pelo usuário para cada alarme pendente do veículo com
        /// o evento de alarme do comando (o resumo de alarmes da operação).
        /// </summary>
        public override IRespostaComando ExecutarComando(LogarNotificacaoAlarmeComando comando)
        {
            // Code 0 is excluded, and Distinct avoids duplicate log rows when several summary
            // entries share an alarm. For example, entries with codes 5, 5, 0 and 8 give two rows,
            // one for 5 and one for 8.
            var codigosAlarmes = Repositorio.CarregarTodos<OperacaoVeiculoAlarmeResumo>().AsQueryable()
                .Where(r => r.CodigoVeiculo == comando.CodigoVeiculo && r.CodigoAlarmeEvento == comando.CodigoAlarmeEvento && r.CodigoAlarme != 0)
                .Select(r => r.CodigoAlarme)
                .Distinct()
                .ToList();

            foreach (var codigoAlarme in codigosAlarmes)
            {
                Repositorio.Adicionar(new LogarNotificacaoAlarme
                {
                    CodigoAlarme = codigoAlarme,
                    CodigoUsuario = comando.CodigoUsuario,
                    DataLogNotificacao = comando.DataHora
                });
            }

            // No matches still counts as success, with Resposta 0.
            return new RespostaComandoGenerico<object> { IsSucesso = true, Resposta = codigosAlarmes.Count };
        }

        #endregion Metodo sobrescrito
    }
}
