using System.Collections.Generic;

namespace InfraEstrutura.Filtro
{
    /// <summary>
    /// Pedido de uma página filtrada: o código de quem pede, os itens do filtro, a coluna e o
    /// sentido da ordenação e o intervalo (Skip, Take).
    /// </summary>
    public class FilterItens
    {
        public int Codigo { get; set; }

        public List<ItemFiltro> Filtro { get; set; }

        public string ColOrdenada { get; set; }

        public bool RevertSort { get; set; }

        public int Skip { get; set; }

        public int Take { get; set; }
    }
}
