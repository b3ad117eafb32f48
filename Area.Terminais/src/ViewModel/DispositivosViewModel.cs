using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.Terminais.ObjetoValor;

namespace Area.Terminais.ViewModel
{
    /// <summary>
    /// One page of the devices grid, the filter built over all devices and the filtered total.
    /// </summary>
    public class DispositivosViewModel
    {
        public GridDalnolia<DispositivoOV> Grid { get; set; }

        public FiltroDalnolia<DispositivoOV> Filtro { get; set; }

        public int QuantidadeTotal { get; set; }
    }
}
