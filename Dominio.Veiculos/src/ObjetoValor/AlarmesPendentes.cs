/*
 * Pending-alarm summary: whether any exist, how many, and related group codes.
 */
using System.Collections.Generic;

namespace Dominio.Veiculos.ObjetoValor
{    
    public class AlarmesPendentes
    {
        public bool ContemAlarme { get; set; }
        public int Quantidade { get; set; }
        public List<int> ListaCodigoGrupo { get; set; }
    }
}
