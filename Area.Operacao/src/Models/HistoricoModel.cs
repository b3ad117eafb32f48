using Dominio.Operacao.ObjetoValor;
using System;

namespace Area.Operacao.Models
{
    /// <summary>
    /// Display row for one history point. Times are carried as preformatted strings; only
    /// DataHoraPosicaoHistorico keeps a DateTime value.
    /// </summary>
    public class HistoricoModel
    {
        public Posicao Ponto { get; set; }
        public string DataHora { get; set; }
        public string DataHoraCompleta { get; set; }
        public string DataHoraInicio { get; set; }
        public string DataHoraFim { get; set; }
        public int Velocidade { get; set; }
        public Trecho Trecho { get; set; }
        public bool Parado { get; set; }
        public string TempoParado { get; set; }
        public string DataHoraIniFim { get; set; }
        public string Situacao { get; set; }
        public bool SituacaoForaPadrao { get; set; }
        public bool isSaidaRealizada { get; set; }
        public bool isMaxTempoDistancia { get; set; }

        public DateTime DataHoraPosicaoHistorico { get; set; }

        /// <summary>
        /// A porta foi aberta
        /// </summary>
        public bool AbriuPorta { get; set; }

        /// <summary>
        /// A porta foi fechada
        /// </summary>
        public bool FechouPorta { get; set; }

        /// <summary>
        /// Temos o momento do fechamento da porta de um ponto ao outro
        /// Exemplo: Temos um ponto de parada aberto e fechado, que fica parado por um tempo,
        /// mas temos um tempo do momento do fechamento da porta e deste ponto para o proximo abriu, 
        /// entao calculamos este tempo e exibimos no tempo parado
        /// </summary>
        public string DataHoraFechamento { get; set; }


        /// <summary>
        /// Nullable, so consumers must handle a point that has no odometer reading.
        /// </summary>
        public Nullable<double> Hodometro { get; set; }
    }
}
