/*
 * Holds one task for a printed report. Start and end are already split into date and hour strings,
 * and child lists hold photos, collaborators and summary rows. Nothing is computed, and every list
 * stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class RelatorioTarefa
    {
        public int Codigo { get; set; }
        public string Status { get; set; }
        public string DataInicio { get; set; }
        public string HoraInicio { get; set; }
        public string DataFim { get; set; }
        public string HoraFim { get; set; }
        public string Equipe { get; set; }
        public string Regiao { get; set; }
        public string Bairro { get; set; }
        public string Fiscal { get; set; }
        public int CodigoRegiao { get; set; }
        public string FiscalRegiao { get; set; }

        public List<FotosRelatorioTarefa> Fotos { get; set; }
        public List<ColaboradoresRelatorioTarefa> ColaboradoresTarefa { get; set; }
        public List<ResumoRelatorioTarefa> ListaResumoTarefa { get; set; }

        public string MacroSetor { get; set; }
        public string Setor { get; set; }

    }
}
