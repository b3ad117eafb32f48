/*
 * Builds a display item for one exclusion by copying its code and group code, then fills its
 * geometry and style fields from the matching entry in a shared terminal list.
 */
using Dominio.ListaExclusao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;

namespace Area.Operacao.ViewModels.ListaExclusao
{
    public class ProjetoExclusaoViewModel
    {
        /// <summary>
        /// Leaves every property at its default and both captured references null.
        /// </summary>
        public ProjetoExclusaoViewModel()
        {

        }
        ProjetoListaExclusaoFCV pee;
        List<TerminalViewModel> terminais;

        /// <summary>
        /// Looking up Terminal repeatedly scans the list and copies the match each time. If no
        /// terminal has this group code, Terminal is null and the terminal fields are left unset.
        /// </summary>
        public ProjetoExclusaoViewModel(ProjetoListaExclusaoFCV pee, List<TerminalViewModel> terminais)
        {
            this.pee = pee;
            Codigo = pee.Codigo;
            CodigoGrupoEntidade = pee.CodigoGrupo;
            // The terminal list must be stored before Terminal is read below, because that lookup
            // scans this list by the group code assigned just above.
            this.terminais = terminais;
            if (Terminal == null)
                return;
            Coordenadas = Terminal.Coordenadas;
            Descricao = Terminal.Descricao;
            Tipo = Terminal.Tipo;
            Raio = Terminal.Raio;
            Cor = Terminal.Cor;
            CentroLatitude = Terminal.CentroLatitude;
            CentroLongitude = Terminal.CentroLongitude;
        }

        public int Codigo { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public string Apagado { get; set; }

        public string Descricao { get; set; }

        public int Tipo { get; set; }

        public int CentroLatitude { get; set; }

        public int CentroLongitude { get; set; }

        public int Raio { get; set; }

        public string Cor { get; set; }

        public List<TerminalCoordenadasViewModel> Coordenadas { get; set; }

        TerminalViewModel Terminal
        {
            get
            {
                // Matches the first terminal whose group code equals CodigoGrupoEntidade and
                // returns a new TerminalViewModel built from that entry, not the list entry
                // itself.
                TerminalViewModel terminal = terminais.Where(t => t.CodigoGrupoEntidade == CodigoGrupoEntidade).FirstOrDefault();
                if (terminal != null)
                    return new TerminalViewModel(terminal);
                return null;
            }
        }
    }
}
