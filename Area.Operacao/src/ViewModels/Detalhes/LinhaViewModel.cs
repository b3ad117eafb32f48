/*
 * Describes a line by code and text, with two display flags, Show and ShowInativos.
 */
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class LinhaViewModel
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public bool Show { get; set; }

        public bool ShowInativos { get; set; }
    }
}
