/*
 * Holds the same six values as the finalize command under a distinct type, so a handler declared
 * as IManipuladorComando of this type is separate from the finalize one.
 */
using InfraEstrutura.Geral;
using System;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class InvalidarConvocacaoMotoristaComando : Comando
    {
        /// <summary>
        /// Parameter order matches the finalize command: user code first, then summons code,
        /// attendance date, notes, action taken and duration.
        /// </summary>
        public InvalidarConvocacaoMotoristaComando(int codigoUsuario, int codigoConvocacao, DateTime? dataComparecimento, string observacao, string providenciaTomada, long? tempoFechamentoConvocacao)
        {
            CodigoConvocacao = codigoConvocacao;
            CodigoUsuario = codigoUsuario;
            DataComparecimento = dataComparecimento;
            Observacao = observacao;
            ProvidenciaTomada = providenciaTomada;
            TempoFechamentoConvocacao = tempoFechamentoConvocacao;
        }

        public int CodigoConvocacao { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime? DataComparecimento { get; set; }
        public string Observacao { get; set; }
        public string ProvidenciaTomada { get; set; }
        public long? TempoFechamentoConvocacao { get; set; }

    }
}
