/*
 * Groups a sector code with per-vehicle history view models and a list of Pacman entries.
 */
using Dominio.Setores.ObjetoValor;
using System.Collections.Generic;

namespace Area.Setores.ViewModel
{
    public class DetalhesSetorViewModel
    {
        public List<HistoricoViewModel> HistoricoVeiculos { get; set; }

        public List<Pacman> Pacmans { get; set; }

        public int CodigoSetor { get; set; }
    }
}
