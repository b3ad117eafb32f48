/*
 * Extends the EnlaceDesvio entity with its rotogramas, optional start and end point indexes, and a
 * DesvioAlterado flag.
 */
using System.Collections.Generic;
using Contexto.EditorLinhas.Entidades;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class EnlaceDesvioOV : EnlaceDesvio
    {
        public ICollection<RotogramaOV> Rotogramas { get; set; }
        public int? IndexPontoInicialDesvio { get; set; }
        public int? IndexPontoFinalDesvio { get; set; }
        public bool DesvioAlterado { get; set; }
    }
}
