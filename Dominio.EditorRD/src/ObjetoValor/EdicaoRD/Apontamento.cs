/*
 * Records an optional time and vector position for one macro tree entry during RD editing.
 */
using System;

namespace Dominio.EditorRD.ObjetoValor.EdicaoRD
{
    public class Apontamento
    {
        public DateTime? DataHoraApontamento { get; set; }
        
        public int? PosicaoVetor { get; set; }

        public int CodigoMacroArvore { get; set; }
    }
}
