/*
 * One trip of a vehicle, holding its entry records.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class VeiculoViagem 
    {
        public List<VeiculoViagemApontamento> Apontamentos { get; set; }
    }
}
