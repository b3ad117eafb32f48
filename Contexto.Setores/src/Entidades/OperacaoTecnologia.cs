/*
 * Pairs a technology code with an optional operation code; the class is marked for runtime
 * serialization.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class OperacaoTecnologia
    {
        public int Codigo { get; set; }

        public int? CodigoOperacoes { get; set; }

        public int CodigoTecnologia { get; set; }
    }
}
