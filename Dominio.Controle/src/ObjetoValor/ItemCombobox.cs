/*
 * A code and description pair for one combo box option.
 */
using System.Net.Http;
using Dominio.Controle.Especificacao;

namespace Dominio.Controle.ObjetoValor
{
    public class ItemCombobox
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }
    }
}
