/*
 * Groups the observation entries and the quantitative entries of one demand so both lists travel
 * together when it is edited.
 */
using Contexto.DemandaTarefa.Entidades;
using System.Collections.Generic;
using DTOMedias = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.Medidas;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class ApontamentoDemandaEdicao
    {
        public List<ApontamentoObservacaoDemanda> Apontamentos { get; set; }
        public List<ApontamentoQuantitativoDemanda> Quantitativos { get; set; }        
    }
}
