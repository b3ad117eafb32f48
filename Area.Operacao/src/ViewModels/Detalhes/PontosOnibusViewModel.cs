/*
 * Carries a stop's code, entity group code, link code, description and list of coordinates.
 */
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class PontosOnibusViewModel
    {
        public int Codigo { get; set; }

        public int CodigoGrupoEntidade { get; set; }

        public int CodigoEnlace { get; set; }

        public string Descricao { get; set; }

        public List<CoordenadasViewModel> Coordenadas { get; set; }
    }
}
