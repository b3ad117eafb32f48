/*
 * Carries new call dates for one driver summons plus the acting user's code; the handler
 * overwrites all three stored dates with these values.
 */
using InfraEstrutura.Geral;
using System;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class EditarConvocacaoMotoristaComando : Comando
    {
        public EditarConvocacaoMotoristaComando(int codigoUsuario, int codigoConvocacao, DateTime? dataPrimeiraChamada, DateTime? dataSegundaChamada, DateTime? dataTerceiraChamada)
        {
            CodigoConvocacao = codigoConvocacao;
            DataPrimeiraChamada = dataPrimeiraChamada;
            DataSegundaChamada = dataSegundaChamada;
            DataTerceiraChamada = dataTerceiraChamada;
            CodigoUsuario = codigoUsuario;
        }

        public int CodigoConvocacao { get; set; }
        /// <summary>
        /// A null date clears the stored one, and the latest non-null date (third before second
        /// before first) becomes the reference date.
        /// </summary>
        public DateTime? DataPrimeiraChamada { get; set; }
        public DateTime? DataSegundaChamada { get; set; }
        public DateTime? DataTerceiraChamada { get; set; }
        public int CodigoUsuario { get; set; }
    }
}
