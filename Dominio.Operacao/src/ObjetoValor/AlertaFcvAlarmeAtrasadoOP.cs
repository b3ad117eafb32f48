using System;

namespace Dominio.Operacao.ObjetoValor
{
    /// <summary>
    /// Alerta de saída atrasada de uma FCV: o alarme e a saída prevista do terminal dele.
    /// </summary>
    [Serializable]
    public class AlertaFcvAlarmeAtrasadoOP
    {
        /// <summary>
        /// Each argument is copied to its property with no checks. Both times are nullable, so an
        /// alert can exist without an alarm timestamp or a planned departure. All properties stay
        /// settable after construction.
        /// </summary>
        public AlertaFcvAlarmeAtrasadoOP(int codigoFcv, string identificadorVeiculo, int codigoAlarme, DateTime? dataHoraAlarme,
            string descricaoLinha, DateTime? saidaPrevista, string identificadorLinha, string identificadorTabela, string identificadorJornada)
        {
            CodigoFcv = codigoFcv;
            IdentificadorVeiculo = identificadorVeiculo;
            CodigoAlarme = codigoAlarme;
            DataHoraAlarme = dataHoraAlarme;
            DescricaoLinha = descricaoLinha;
            SaidaPrevista = saidaPrevista;
            IdentificadorLinha = identificadorLinha;
            IdentificadorTabela = identificadorTabela;
            IdentificadorJornada = identificadorJornada;
        }

        public int CodigoFcv { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public int CodigoAlarme { get; set; }
        public DateTime? DataHoraAlarme { get; set; }
        public string DescricaoLinha { get; set; }
        public DateTime? SaidaPrevista { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
    }
}
