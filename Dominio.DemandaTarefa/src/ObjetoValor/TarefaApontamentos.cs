/*
 * Pairs a collection form with the task entries attached to it.
 */
using Contexto.DemandaTarefa.Entidades;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class TarefaApontamentos
    {
        public FormaColeta Forma { get; set; }
        public List<TarefaApontamento> Apontamentos { get; set; }
    }
}
