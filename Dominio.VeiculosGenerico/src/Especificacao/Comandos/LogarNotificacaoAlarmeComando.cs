/*
 * Holds the vehicle, alarm event, user and timestamp for recording that a user opened an alarm
 * notification. The handler writes one log entry per matching alarm code, stamped with this
 * timestamp.
 */
using System;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos
{
    public class LogarNotificacaoAlarmeComando : Comando
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }

        public LogarNotificacaoAlarmeComando(int codigoVeiculo, int codigoAlarmeEvento, int codigoUsuario, DateTime dataHora)
        {
            CodigoVeiculo = codigoVeiculo;
            CodigoAlarmeEvento = codigoAlarmeEvento;
            CodigoUsuario = codigoUsuario;
            DataHora = dataHora;
        }
    }
}
