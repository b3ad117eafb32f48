/*
 * Serializable status definition for an operation's setores. Its settings come in three parallel
 * groups: a base group and groups suffixed Fora and Dentro. Each group has a colour, a message
 * flag, a sound flag, sound bytes and a sound time, and Fora and Dentro also have a periodic-check
 * flag. Nearly every flag is stored as text rather than bool.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class OperacoesStatusSetores
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoOperacao { get; set; }
        public String Descricao { get; set; }
        public string FinalizaSetor { get; set; }
        public string IniciaColeta { get; set; }
        public string Inoperante { get; set; }
        public string Socorro { get; set; }
        public Int32? Cor { get; set; }
        public string MostraMsg { get; set; }
        public string TocaSom { get; set; }
        /// <summary>
        /// Som, SomFora and SomDentro are byte arrays held by reference, so changing an array that
        /// a caller owns also changes this entity's data.
        /// </summary>
        public byte[] Som { get; set; }
        public Int32? TempoSom { get; set; }
        public string VerificaPeriodicoFora { get; set; }
        public Int32? CorPeriodicoFora { get; set; }
        public string MostraMsgFora { get; set; }
        public string TocaSomFora { get; set; }
        public byte[] SomFora { get; set; }
        public Int32? TempoSomFora { get; set; }
        public string VerificaPeriodicoDentro { get; set; }
        public Int32? CorPeriodicoDentro { get; set; }
        public string MostraMsgDentro { get; set; }
        public string TocaSomDentro { get; set; }
        public byte[] SomDentro { get; set; }
        public Int32? TempoSomDentro { get; set; }
        public string IniciaSetor { get; set; }
        public string NotificaStatus { get; set; }
        public string Minerado { get; set; }
        public Int32? NivelStatus { get; set; }
    }
}
