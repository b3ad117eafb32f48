/*
 * Holds counts of pending, valid and invalid alarms for the row given by CodigoLinhaTabela.
 */
namespace Contexto.Operacao.Entidades
{
    public partial class ContadorAlarmes
    {
       public int CodigoLinhaTabela { get; set; }
        public int QtdAlarmesPendentes { get; set; }
        public int QtdAlarmesValidos { get; set; }
        public int QtdAlarmesInvalidos { get; set; }
    }
}
