/*
 * Builds the display model for one vehicle telemetry alarm from a VeiculoATelemetriaMotorista
 * record. It copies the record's fields and derives a GMT offset label and a two-minute Cortex
 * time window. The offset label is appended to DataHora only when the UsarGMTHistorico app setting
 * parses as true.
 */
using System.Configuration;
using Contexto.Veiculos.Entidades;

namespace Area.Veiculos.Models
{
    public class AlarmeModel
    {
        public AlarmeModel(VeiculoATelemetriaMotorista param)
        {
          
            bool usarGmtHistorico;
            // A missing or non-boolean setting leaves usarGmtHistorico false, and then the offset
            // is not appended.
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGmtHistorico);

            var formatoFuso = " {0}{1} horas";

            if (param.DataHoraGMTAlarme.HasValue)
            {
                // The sign is negative when GMT is ahead of local time: an alarm at 10:00 with GMT
                // 13:00 gives " -3 horas". Only the Hours component of the difference is used, so
                // a 3h30m gap also prints 3.
                if (param.DataHoraGMTAlarme.Value > param.DataHoraAlarme)
                    formatoFuso = string.Format (formatoFuso, "-", (param.DataHoraGMTAlarme.Value - param.DataHoraAlarme).Hours);
                else
                    formatoFuso = string.Format (formatoFuso, "+", (param.DataHoraAlarme - param.DataHoraGMTAlarme.Value).Hours);
            }

            FusoHorario = param.DataHoraGMTAlarme.HasValue ? formatoFuso : "";


            Codigo = param.CodigoAlarme;
            // Adding the string converts the DateTime with its default ToString and then appends
            // the offset label (or nothing).
            DataHora = param.DataHoraAlarme + (usarGmtHistorico ? FusoHorario : "");
            Descricao = param.DescricaoAlarme;
            IdentificadorTipo = param.IdentificadorTipo;
            InformacoesAdicionais = param.InformacoesAdicionais;
            Motorista = param.Motorista;
            Status = param.Status;
            IsMultiTratamento = true;
            AlarmeSelecionado = false;
            TratamentoIndividual = true;
            // The window covers the two minutes before the alarm: an alarm at 14:05:30 gives a
            // start of 14:03:30 and an end of 14:05:30, both in yyyyMMddHHmmss form.
            DataCortexInicio = param.DataHoraAlarme.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            DataCortexFim = param.DataHoraAlarme.ToString("yyyyMMddHHmmss");
            VeiculosAlarmesIntegracaos = param.VeiculosAlarmesIntegracaos;
        }

        public int Codigo { get; set; }
        public string Status { get; set; }
        public string DataHora { get; set; }
        public string Descricao { get; set; }
        public string FusoHorario { get; set; }
        public string IdentificadorTipo { get; set; }        
        public string Motorista { get; set; }
        public string InformacoesAdicionais { get; set; }
        public bool IsMultiTratamento { get; set; }
        public bool AlarmeSelecionado { get; set; }
        public bool TratamentoIndividual { get; set; }
        public string DataCortexInicio { get; set; }
        public string DataCortexFim { get; set; }
        public virtual VeiculosAlarmesIntegracao VeiculosAlarmesIntegracaos { get; set; }
    }
}
