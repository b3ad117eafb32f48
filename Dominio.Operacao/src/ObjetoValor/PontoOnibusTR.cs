/*
 * Serializable bus stop state for a terminal trip. Status and Porcentagem are computed from other
 * fields. Their setters discard the assigned value, so assignments, for example during
 * deserialization, have no effect.
 */
using Dominio.Operacao.Enumeradores;
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class PontoOnibusTR
    {
        public int Codigo { set; get; }
        public double DistanciaPercentual { set; get; }
        public DateTime DataHoraRealizadaParada { set; get; }
        public DateTime DataHoraRealizadaPassagem { set; get; }
        public int CodigoLinhaTerminal { set; get; }
        public int CodigoLinhaTabela { set; get; }
        public int CodigoLinhaEnlacePtoOnibus { set; get; }
        public StatusPontoOnibusAtivo Status
        {
            get
            {
                // Order matters: a recorded stop time gives Realizado, then a pass time alone
                // gives Suprimido, and otherwise the result is NaoRealizado. Unset DateTime fields
                // equal MinValue, so they fail both tests.
                if (DataHoraRealizadaParada > DateTime.MinValue)
                {
                    return StatusPontoOnibusAtivo.Realizado;
                }
                else if ((DataHoraRealizadaPassagem > DateTime.MinValue))
                {
                    return StatusPontoOnibusAtivo.Suprimido;
                }
                else
                {
                    return StatusPontoOnibusAtivo.NaoRealizado;
                }
            }
            set
            {
                var val = value;
            }
        }
        public int Porcentagem
        {
            get
            {
                // Gives the remaining percentage. For example, a DistanciaPercentual of 37.6
                // converts to 38, which gives 62.
                return 100 - Convert.ToInt32(DistanciaPercentual);
            }
            set
            {
                var val = value;
            }
        }
        public string Descricao { set; get; }
    }
}
