/*
 * Combo-box items for macro fields and vertical tables, together with the code currently selected
 * in each.
 */
namespace Dominio.Controle.ObjetoValor
{
    using Contexto.Controle.Entidades.TabelasVerticais;
    using System.Collections.Generic;

    public class ListaMacros
    {
        public List<ItemCombobox> CamposMacro { get; set; }
        public List<ItemCombobox> TabelasVerticais { get; set; }
        public int MacroSelecionada { get; set; }
        public int TabelaSelecionada { get; set; }
    }
}
