using System;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Terminal passage of a trip (FCV): planned and actual arrival and departure.
    /// </summary>
    [Serializable]
    public class LinhaTerminal
    {
        public int Codigo { get; set; }

        public DateTime ChegadaPrevista { get; set; }

        public DateTime? ChegadaRealizada { get; set; }

        public DateTime SaidaPrevista { get; set; }

        public DateTime? SaidaRealizada { get; set; }

        public string DescricaoTerminal { get; set; }

        public int CodigoLinhasTabelas { get; set; }

        public int? CodigoLinha { get; set; }
    }
}
