using System;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Node of a macro tree.
    /// </summary>
    [Serializable]
    public class MacroArvore
    {
        /// <summary>
        /// Parameterless constructor, as Entity Framework and serializers need.
        /// </summary>
        public MacroArvore()
        {
        }

        /// <summary>
        /// Sets only four members. CodigoMacro, Apagado, Tipo and Valor stay null.
        /// </summary>
        public MacroArvore(int codigo, string descricao, string posicao, int? status)
        {
            Codigo = codigo;
            Descricao = descricao;
            Posicao = posicao;
            Status = status;
        }

        public int Codigo { get; set; }

        public int? CodigoMacro { get; set; }

        public int? Status { get; set; }

        public string Descricao { get; set; }

        public string Apagado { get; set; }
    
        /// <summary>
        /// Held as a string, not a number.
        /// </summary>
        public string Posicao { get; set; }

        public string Tipo { get; set; }

        public string Valor { get; set; }
    }
}
