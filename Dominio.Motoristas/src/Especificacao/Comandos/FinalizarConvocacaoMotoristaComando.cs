/*
 * Carries the data that closes a driver summons: attendance date, notes, action taken, closing
 * duration and the acting user.
 */
using InfraEstrutura.Geral;
using System;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class FinalizarConvocacaoMotoristaComando : Comando
    {
        public FinalizarConvocacaoMotoristaComando(int codigoUsuario, int codigoConvocacao, DateTime? dataComparecimento, string observacao, string providenciaTomada, long? tempoFechamentoConvocacao)
        {
            CodigoConvocacao = codigoConvocacao;
            DataComparecimento = dataComparecimento;
            Observacao = observacao;
            ProvidenciaTomada = providenciaTomada;
            CodigoUsuario = codigoUsuario;
            TempoFechamentoConvocacao = tempoFechamentoConvocacao;
        }

        public int CodigoConvocacao { get; set; }
        public DateTime? DataComparecimento { get; set; }
        public string Observacao { get; set; }
        public string ProvidenciaTomada { get; set; }
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// The handler copies this value onto the summons as sent; it stamps the closing moment
        /// from the clock itself and does not derive this value from it.
        /// </summary>
        public long? TempoFechamentoConvocacao { get; set; }
    }
}
