/*
 * Pairs a justification code and description with a link code and a source rule string. The class
 * is marked for runtime serialization.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class Justificativas
    {
        public int Codigo { get; set; }
        public int CodigoVinculacao { get; set; }
        public string RegraOrigem { get; set; }

        public int CodigoJustificativa { get; set; }
        public string DescricaoJustificativa { get; set; }
    }
}
