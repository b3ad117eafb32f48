using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.Terminais.ObjetoValor;

namespace Area.Terminais.ViewModel
{
    /// <summary>
    /// The installer's grid of a site's devices, its filter and the filtered total.
    /// </summary>
    public class InstaladoresViewModel
    {
        public GridDalnolia<DispositivoEdicao> Grid { get; set; }

        public FiltroDalnolia<DispositivoEdicao> Filtro { get; set; }

        public int QuantidadeTotal { get; set; }
    }
}
