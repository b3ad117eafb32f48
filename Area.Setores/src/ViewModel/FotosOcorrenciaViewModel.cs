/*
 * Pairs a photo string with its description, and the constructor fills both.
 */
using System.Web;

namespace Area.Setores.ViewModel
{
    public class FotosOcorrenciaViewModel
    {
        public FotosOcorrenciaViewModel(string foto, string desc)
        {
            Foto = foto;
            Descricao = desc;
        }

        public string Foto { get; set; }
        public string Descricao { get; set; }
    }
}
