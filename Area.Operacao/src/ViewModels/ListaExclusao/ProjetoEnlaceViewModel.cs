/*
 * Wraps a link value object for display by copying its code and group codes, then keeps the shared
 * terminal list so the description and the child exclusion view models are computed from it on
 * every read.
 */
using Area.Operacao.App_GlobalResources;
using Dominio.ListaExclusao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;

namespace Area.Operacao.ViewModels.ListaExclusao
{
    public class ProjetoEnlaceViewModel
    {
        private ProjetoEnlaceFCV pe;
        private List<TerminalViewModel> terminais;
        public ProjetoEnlaceViewModel(ProjetoEnlaceFCV pe, List<TerminalViewModel> terminais)
        {
            this.pe = pe;
            Codigo = pe.Codigo;
            CodigoGrupoFinal = pe.CodigoGrupoFinal;
            CodigoGrupoInicial = pe.CodigoGrupoInicial;
            this.terminais = terminais;
        }

        public int Codigo { get; set; }
        public int CodigoGrupoInicial { get; set; }
        public int CodigoGrupoFinal { get; set; }
        public string Apagado { get; set; }
        public string Descricao
        {
            get
            {
                // Only the first terminal for each group code is used. If either end has no match,
                // the fallback resource text is returned; otherwise groups 3 and 7 with
                // descriptions A and B give "A > B".
                TerminalViewModel inicial = terminais.Where(t => t.CodigoGrupoEntidade == CodigoGrupoInicial).FirstOrDefault();
                TerminalViewModel final = terminais.Where(t => t.CodigoGrupoEntidade == CodigoGrupoFinal).FirstOrDefault();
                if (inicial != null && final != null)
                    return inicial.Descricao + " > " + final.Descricao;
                else
                    return App_GlobalResources.ListaExclusao.EnlaceTerminalSemDescricao;
            }
        }
        public List<ProjetoExclusaoViewModel> EnlacesExclusoes
        {
            get
            {
                // Each read builds a new list and keeps only the exclusions whose Apagado is "F".
                return pe.ProjetoEnlacesExclusoes.Where(a => a.Apagado == "F").Select(pee => new ProjetoExclusaoViewModel(pee, terminais)).ToList();
            }
        }        
	}
}
