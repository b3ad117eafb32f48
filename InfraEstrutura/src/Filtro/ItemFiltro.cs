using System.Collections.Generic;

namespace InfraEstrutura.Filtro
{
    /// <summary>
    /// Um campo do filtro (nome da propriedade), os valores pesquisados e a comparação a aplicar.
    /// </summary>
    public class ItemFiltro
    {
        public string Nome { get; set; }
        public List<object> Pesquisa { get; set; }
        public TipoFiltro Tipo { get; set; }
    }
}
