/*
 * Holds a measure's code, description and group code, plus TiposServicos, which maps a long key to
 * an array of long values.
 */
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas
{
    public class Medidas
    {
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public int Codigo { get; set; }

        public Dictionary<long, long[]> TiposServicos { get; set; }
    }
}
