/*
 * Carries a list of Setor entities and a list of MacroSetor entities together.
 */
using System.Collections.Generic;
using Contexto.VeiculosGenerico.Entidades; 

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class SetoresEMacroSetores
    {
        public List<Setor> Setores{ get; set; }

        public List<MacroSetor> MacroSetores { get; set; }
    }
}
