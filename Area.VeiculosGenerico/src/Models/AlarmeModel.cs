/*
 * Turns one telemetry alarm record into a flat model for display. The constructor copies the
 * record's fields and sets the three selection and handling flags to fixed starting values.
 */
using Contexto.VeiculosGenerico.Entidades;
using System.Web;

namespace Area.VeiculosGenerico.Models
{
    public class AlarmeModel
    {
        /// <summary>
        /// DataHora becomes text through a plain ToString, so its format follows whatever that
        /// type's default formatting yields. A new alarm starts unselected, with both
        /// multi-handling and individual handling on.
        /// </summary>
        public AlarmeModel(VeiculoATelemetriaMotorista param)
        {
            Codigo = param.CodigoAlarme;
            DataHora = param.DataHoraAlarme.ToString();
            Descricao = param.DescricaoAlarme;
            IdentificadorTipo = param.IdentificadorTipo;
            InformacoesAdicionais = param.InformacoesAdicionais;
            Motorista = param.Motorista;
            Status = param.Status;
            Alertar = param.Alertar;
            IsMultiTratamento = true;
            AlarmeSelecionado = false;
            TratamentoIndividual = true;
        }

        public string Alertar { get; set; }

        public int Codigo { get; set; }

        public string Status { get; set; }

        public string DataHora { get; set; }

        public string Descricao { get; set; }

        public string IdentificadorTipo { get; set; }

        public string Motorista { get; set; }

        public string InformacoesAdicionais { get; set; }

        public bool IsMultiTratamento { get; set; }

        public bool AlarmeSelecionado { get; set; }

        public bool TratamentoIndividual { get; set; }
    }
}
