/*
 * Serializable row that pairs a control-group code with a vehicle code. It also holds optional
 * device, operation and alarm codes as nullable ints.
 */
using System;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class GruposControleVeiculos
    {
        
        
        public int Codigo { get; set; }
        public int CodigoGrupoControle { get; set; }
        public int CodigoVeiculo { get; set; }
        public int? CodigoDispositivo { get; set; }
        public int? CodigoOperacoes { get; set; }
        public int? CodigoAlarmes { get; set; }
    }
}
