using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Totais das demandas de uma forma (macro setor, região, setor ou bairro) por prioridade e por
    /// tipo.
    /// </summary>
    public class DetalhesDemandaViewModel
    {
        public int PrioridadeAlta { get; set; }
        public int PrioridadeMedia { get; set; }
        public int PrioridadeBaixa { get; set; }
        public List<TipoDemanda> TiposDemandas { get; set; }
    }
}
