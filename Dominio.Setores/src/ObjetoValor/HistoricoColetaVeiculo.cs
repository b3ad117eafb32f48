/*
 * Pairs a vehicle code with that vehicle's list of Historico points.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class HistoricoColetaVeiculo
    {
        public int CodigoVeiculo { get; set; }

        public List<Historico> Historico { get; set; }
    }
}
