using System.Collections.Generic;
using Contexto.VeiculosGenerico.Entidades;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Um alarme de veículo com os pontos do histórico em volta dele: Menores até a hora do alarme
    /// e Maiores a partir dela.
    /// </summary>
    public class AlarmeContextoViewModel
    {
        public VeiculoAlarme VeiculoAlarme { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string InformacoesAdicionais { get; set; }

        public string DataHora { get; set; }

        public string Descricao { get; set; }

        public List<HistoricoModel> Maiores { get; set; }

        public List<HistoricoModel> Menores { get; set; }
    }
}
