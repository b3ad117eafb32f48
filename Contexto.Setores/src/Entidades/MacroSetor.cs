/*
 * Holds a macro sector of a company with a description, an alias, an optional integer color, and
 * Apagado, Garagem and Minerado string flags.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class MacroSetor
    {
        public int Codigo { get; set; }

        public int CodigoEmpresa { get; set; }

        public string Descricao { get; set; }

        public string Apelido { get; set; }

        public int? Cor { get; set; }

        public string Apagado { get; set; }

        public string Garagem { get; set; }

        public string Minerado { get; set; }
    }
}
