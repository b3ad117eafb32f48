/*
 * Configures one sector status of an operation. It has FinalizaSetor, IniciaColeta, Inoperante,
 * Socorro and IniciaSetor string flags, a color, and message and sound settings, plus separate
 * Fora and Dentro settings for periodic checks and a notification flag.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class OperacoesStatusSetores
    {
        public int Codigo { get; set; }

        public int CodigoOperacao { get; set; }

        public string Descricao { get; set; }

        public string FinalizaSetor { get; set; }

        public string IniciaColeta { get; set; }

        public string Inoperante { get; set; }

        public string Socorro { get; set; }

        public int? Cor { get; set; }

        public string MostraMsg { get; set; }

        public string TocaSom { get; set; }

        /// <summary>
        /// Sound data is kept as a raw byte array with TempoSom beside it. The Fora and Dentro
        /// groups below repeat the same color, message, sound and time set.
        /// </summary>
        public byte[] Som { get; set; }

        public int? TempoSom { get; set; }

        public string VerificaPeriodicoFora { get; set; }

        public int? CorPeriodicoFora { get; set; }

        public string MostraMsgFora { get; set; }

        public string TocaSomFora { get; set; }

        public byte[] SomFora { get; set; }

        public int? TempoSomFora { get; set; }

        public string VerificaPeriodicoDentro { get; set; }

        public int? CorPeriodicoDentro { get; set; }

        public string MostraMsgDentro { get; set; }

        public string TocaSomDentro { get; set; }

        public byte[] SomDentro { get; set; }

        public int? TempoSomDentro { get; set; }

        public string IniciaSetor { get; set; }

        public string NotificaStatus { get; set; }

        public string Minerado { get; set; }

        public int? NivelStatus { get; set; }
    }
}
