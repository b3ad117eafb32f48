/*
 * Status definition for the setores of one operação. Yes/no options are strings, colours are int?,
 * and each sound is raw bytes with an int? duration. The same colour/message/sound settings appear
 * three times: once for the status itself, once with the Fora suffix and once with the Dentro
 * suffix.
 */
using System;

namespace Contexto.Comum.Entidades
{
    public class OperacoesStatusSetores
    {
        public int Codigo { get; set; }
        public int CodigoOperacao { get; set; }
        public String Descricao { get; set; }
        public String FinalizaSetor { get; set; }
        public String IniciaColeta { get; set; }
        public String Inoperante { get; set; }
        public String Socorro { get; set; }
        public int? Cor { get; set; }
        public String MostraMsg { get; set; }
        public String TocaSom { get; set; }
        public byte[] Som { get; set; }
        public int? TempoSom { get; set; }
        /// <summary>
        /// The Fora group adds a VerificaPeriodico switch in front of its colour, message and sound
        /// settings. The base group has no such switch.
        /// </summary>
        public String VerificaPeriodicoFora { get; set; }
        public int? CorPeriodicoFora { get; set; }
        public String MostraMsgFora { get; set; }
        public String TocaSomFora { get; set; }
        public byte[] SomFora { get; set; }
        public int? TempoSomFora { get; set; }
        /// <summary>
        /// Same layout as the Fora group, applied under the Dentro suffix.
        /// </summary>
        public String VerificaPeriodicoDentro { get; set; }
        public int? CorPeriodicoDentro { get; set; }
        public String MostraMsgDentro { get; set; }
        public String TocaSomDentro { get; set; }
        public byte[] SomDentro { get; set; }
        public int? TempoSomDentro { get; set; }
        public String IniciaSetor { get; set; }
        public String NotificaStatus { get; set; }
        public String Minerado { get; set; }
        public int? NivelStatus { get; set; }
    }
}
