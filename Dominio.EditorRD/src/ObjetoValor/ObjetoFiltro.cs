/*
 * Filter criteria passed to EditorRDConsultaServicoCache: a text number, integer and string code
 * lists, three FiltroData ranges and status flags.
 */
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor
{
    public class ObjetoFiltro
    {
        public ObjetoFiltro() { }
        public string NumeroRD { get; set; }
        public List<int> Frota { get; set; }
        public List<int> Placa { get; set; }
        public FiltroData InicioRD { get; set; }
        public FiltroData FimRD { get; set; }
        public List<int> Setor { get; set; }
        public List<int> Turno { get; set; }
        public List<string> Origem { get; set; }
        public List<string> Status { get; set; }
        public FiltroData ModificadoEm { get; set; }
        public List<string> Motorista { get; set; }
        public List<int> Regional { get; set; }
        /// <summary>
        /// CarregarFiltroCache hands back a cached filter only when this is true.
        /// </summary>
        public bool ExisteFiltro { get; set; }
        /// <summary>
        /// Nullable; AplicarFiltroRD keeps the cached value whenever the incoming one is null.
        /// </summary>
        public System.DateTime? DataExecucao { get; set; }
        public bool Finalizada { get; set; }
        public bool Homologada { get; set; }
        public bool NaoHomologada { get; set; }
        public bool Reprovada { get; set; }
        public bool NaoReprovada { get; set; }
    }
}
