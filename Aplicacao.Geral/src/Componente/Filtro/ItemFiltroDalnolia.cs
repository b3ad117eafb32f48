using System.Collections.Generic;

namespace Aplicacao.Geral.Componente.Filtro
{
    public partial class ItemFiltroDalnolia
    {
        /// <summary>
        /// Item de lista (TipoFiltro.Lista) que o plugin de filtro já mostra aberto quando
        /// mostrarNoPluginPorPadrao é true.
        /// </summary>
        public ItemFiltroDalnolia(string nome, string titulo, IEnumerable<string> itensFiltro, bool mostrarNoPluginPorPadrao)
            : this(nome, titulo, itensFiltro, TipoFiltro.Lista)
        {
            MostrarNoPluginPorPadrao = mostrarNoPluginPorPadrao;
        }

        public bool MostrarNoPluginPorPadrao { get; set; }
    }
}
