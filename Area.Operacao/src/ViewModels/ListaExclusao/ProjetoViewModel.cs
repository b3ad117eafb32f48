/*
 * Wraps a project value object as the root of a project, line, link and exclusion tree, handing
 * the same terminal list to every level. RetornoListaExclusao pairs a success flag with a list of
 * exclusion items.
 */
using Dominio.ListaExclusao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;

namespace Area.Operacao.ViewModels.ListaExclusao
{
    public class ProjetoViewModel
    {
        private ProjetoFCV _projeto = null;
        public ProjetoViewModel(ProjetoFCV projeto, List<TerminalViewModel> terminais)
        {
            _projeto = projeto;
            Codigo = projeto.Codigo;
            IdentificadorJornada = projeto.IdentificadorJornada;
            IdentificadorLinha = projeto.IdentificadorLinha;
            IdentificadorTabela = projeto.IdentificadorTabela;
            EntidadesDisponiveis = terminais;
        }
        public int Codigo { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
        public string Descricao { get { return IdentificadorLinha + "/" + IdentificadorTabela + "/" + IdentificadorJornada; } }
        public List<TerminalViewModel> EntidadesDisponiveis { get; set; }
        public List<ProjetoLinhaViewModel> Linhas
        {
            get
            {
                // Reads the current EntidadesDisponiveis, so assigning that property after
                // construction changes what later reads pass down.
                return _projeto.ProjetosLinhas.Where(a => a.Apagado == "F").Select(pl => new ProjetoLinhaViewModel(pl, EntidadesDisponiveis)).ToList();
            }
        }
    }
    public class RetornoListaExclusao
    {
        public bool Sucesso { get; set; }
        public List<ProjetoExclusaoViewModel> Lista { get; set; }
    }
}
