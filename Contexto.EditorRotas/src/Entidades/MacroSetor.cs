/*
 * Entity for a macro sector of a company, with display fields, string flags and a virtual Setor
 * collection of the sectors whose MacroSetor navigation points here.
 */
using System.Collections.Generic;

namespace Contexto.EditorRotas.Entidades
{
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
        public virtual ICollection<Setor> Setor { get; set; }
    }
}
