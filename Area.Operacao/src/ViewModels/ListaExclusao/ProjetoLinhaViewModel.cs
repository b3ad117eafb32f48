/*
 * Wraps a line value object by copying its code, description and identifier, and passes the shared
 * terminal list down to each link view model it creates.
 */
using Area.Operacao.App_GlobalResources;
using Dominio.ListaExclusao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;

namespace Area.Operacao.ViewModels.ListaExclusao
{
    public class ProjetoLinhaViewModel
    {
        private ProjetoLinhaFCV pl;
        private List<TerminalViewModel> terminais;
        public ProjetoLinhaViewModel(ProjetoLinhaFCV pl, List<TerminalViewModel> terminais)
        {
            this.pl = pl;
            Codigo = pl.Codigo;
            Descricao = pl.Descricao;
            Identificador = pl.Identificador;
            this.terminais = terminais;
        }

        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public List<ProjetoEnlaceViewModel> Enlaces
        {
            get
            {
                // The list is rebuilt on every read and keeps only links whose Apagado is "F", so
                // each access walks the whole subtree again.
                return pl.ProjetoEnlaces.Where(a => a.Apagado == "F").Select(pe => new ProjetoEnlaceViewModel(pe, terminais)).ToList();
            }
        }
    }
}
