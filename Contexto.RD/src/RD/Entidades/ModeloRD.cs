using System;
using System.Collections.Generic;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Modelo de RD: conjunto de funções e campos de uma macro, usado para preencher uma RD.
    /// </summary>
    [Serializable]
    public class ModeloRD
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoMacro { get; set; }
        public DateTime DataHora { get; set; }

        public virtual ICollection<ModeloRDApontamento> Apontamentos { get; set; }
    }
}
