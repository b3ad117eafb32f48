/*
 * Copies a terminal's shape data from a history query: shape type, integer centre, colour and
 * radius, which stay null when the query has none, plus its shape coordinates.
 */
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class HistoricoExecucaoFCVTerminalViewModel
    {
        public int? TipoForma { get; set; }
        public int? LatitudeCentro { get; set; }
        public int? LongitudeCentro { get; set; }
        public string Cor { get; set; }
        public int? Raio { get; set; }
        public IEnumerable<HistoricoExecucaoFCVFormaCoordernadaViewModel> FormasCoordernadas { get; set; }

        public HistoricoExecucaoFCVTerminalViewModel(HistoricoExecucaoFCVTerminalQuery query) {

            this.TipoForma = query.TipoForma;
            this.LatitudeCentro = query.LatitudeCentro;
            this.LongitudeCentro = query.LongitudeCentro;
            this.Cor = query.Cor;
            this.Raio = query.Raio;
            // The Select is not materialized, so the query's coordinate sequence is read and new
            // view models are built each time FormasCoordernadas is enumerated.
            this.FormasCoordernadas = query.FormasCoordernadas.Select(x => new HistoricoExecucaoFCVFormaCoordernadaViewModel(x));
            
        }
    }
}
