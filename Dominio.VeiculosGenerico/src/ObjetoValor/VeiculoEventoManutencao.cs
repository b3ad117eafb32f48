/*
 * Maintenance record for a vehicle, with start and end dates, a count of days still open and a
 * short form of the end date.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class VeiculoEventoManutencao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Identificador { get; set; }
        public string Placa { get; set; }
        public string Reserva { get; set; }
        public string Manutencao { get; set; }
        public DateTime? DataInicioManutencao { get; set; }
        public DateTime? DataFimManutencao { get; set; }
        public bool Alerta { get; set; }
        public int? QuantidadeDias
        {
            get
            {
                // Null once an end date exists or when no start is set; otherwise it gives whole
                // days from the start to today's midnight, truncated, so a start ten days ago at
                // 14:00 gives 9.
                return DataFimManutencao.HasValue || !DataInicioManutencao.HasValue ? null : (int?)(DateTime.Now.Date - DataInicioManutencao.Value).TotalDays;
            }
        }
        public string DataFormatada
        {
            get
            {
                return DataFimManutencao.HasValue ? DataFimManutencao.Value.ToString("dd/MM") : string.Empty;
            }
        }
    }
}
