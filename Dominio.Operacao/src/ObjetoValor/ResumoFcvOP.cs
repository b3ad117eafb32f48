/*
 * Serializable summary of one FCV: identifiers, status, line description, realized and planned
 * trip counts, and alarm counts by state.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class ResumoFcvOP
    {
        /// <summary>
        /// Sem argumentos, um resumo vazio; com eles, só as contagens de alarmes da FCV.
        /// </summary>
        public ResumoFcvOP(int codigo = 0, int qtdAlarmesPendentes = 0, int qtdAlarmesValidos = 0, int qtdAlarmesInvalidos = 0)
        {
            // Only the code and the alarm counts come from the constructor; the other fields stay
            // null or zero until set.
            Codigo = codigo;
            this.qtdAlarmesPendentes = qtdAlarmesPendentes;
            this.qtdAlarmesValidos = qtdAlarmesValidos;
            this.qtdAlarmesInvalidos = qtdAlarmesInvalidos;
        }

        public int Codigo { get; set; }
        public int CodigoVeiculoAlarme { get; set; }
        public string Status { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public string DescricaoLinha { get; set; }
        public string TextoViagensRealizadas
        {
            get
            {
                // N2 gives two decimals with group separators in the current culture, so 1234.5
                // shows as 1,234.50 under en-US; the same applies to planned trips.
                return string.Format("{0:N2}", ViagensRealizadas);
            }
        }
        public string TextoViagensPrevistas
        {
            get
            {
                return string.Format("{0:N2}", ViagensPrevistas);
            }
        }
        /// <summary>
        /// Doubles, so partial trips such as 2.5 are kept.
        /// </summary>
        public double ViagensRealizadas { get; set; }
        public double ViagensPrevistas { get; set; }
        public int qtdAlarmesPendentes { get; set; }
        public int qtdAlarmesValidos { get; set; }
        public int qtdAlarmesInvalidos { get; set; }
    }
}
