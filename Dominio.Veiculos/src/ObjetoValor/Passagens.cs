/*
 * Groups a vehicle's passage history points with their details, and derives the vehicle data and
 * the time range from that history.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Veiculos.ObjetoValor
{
    public class Passagens
    {
        public List<HistoricoPassagem> Historico { get; set; }

        public DetalhesPassagem Detalhes { get; set; }

        public int Veiculo { get; set; }

        /// <summary>
        /// These properties read the first history point, so Historico must be non-null and
        /// non-empty, or First throws.
        /// </summary>
        public int TipoVeiculo { get { return Historico.First().TipoVeiculo; } }

        public string IdentificadorVeiculo { get { return Historico.First().Identificador; } }

        public string PlacaVeiculo { get { return Historico.First().Placa; } }

        public string DescricaoVeiculo { get { return Historico.First().Descricao; } }

        /// <summary>
        /// Formats as day/month/year followed by 24-hour time, and a null date formats to an empty
        /// string.
        /// </summary>
        public string DataInicioDisplay { get { return String.Format("{0:dd/MM/yyyy - HH:mm:ss}", DataInicio); } }

        public string DataFimDisplay { get { return String.Format("{0:dd/MM/yyyy - HH:mm:ss}", DataFim); } }

        /// <summary>
        /// Min and Max skip null DataHora values and return null when no point has a time.
        /// </summary>
        public DateTime? DataInicio { get { return Historico.Min(x => x.DataHora); } }

        public DateTime? DataFim { get { return Historico.Max(x => x.DataHora); } }
    }

    public class DetalhesPassagem 
    {
        public string Operacao { get; set; }

        public string Linha { get; set; }

        public string Motorista { get; set; }
    }
}
