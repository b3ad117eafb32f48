/*
 * Groups alarm counters for a vehicle and operation with arrays of new and finished alarms;
 * nothing here keeps the counters equal to the array lengths.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TNovoAlarme
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoAVL { get; set; }
        public int CodigoOperacao { get; set; }
        public string Prioridade { get; set; }
        public int NivelAcesso { get; set; }
        public int Alarmes_Novos { get; set; }
        public int Alarmes_Tratados { get; set; }
        public int Alarmes_Finalizados { get; set; }
        public TAvisoNovosAlarmes[] ListaDeAlarmesFinalizados { get; set; }
        public TAlarme[] ListaDeAlarmesNovos { get; set; }
    }
}
