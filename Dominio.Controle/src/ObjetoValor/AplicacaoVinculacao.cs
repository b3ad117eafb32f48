/*
 * Extends the app link configuration with two mirrored field sets, one for the parent table and
 * one for the child. Each set holds left and right field lists, left and right chosen field codes,
 * and a grouped-columns string.
 */
namespace Dominio.Controle.ObjetoValor
{
    using System.Collections.Generic;

    using Contexto.Controle.Entidades.TebelasConfiguracao;
    using Contexto.Controle.Entidades.TabelasVerticais;

    public class AplicacaoVinculacao : ConfiguracaoAppVinculacao
    {
        /// <summary>
        /// Sets all eight collections to empty lists so a fresh instance can be enumerated at once.
        /// The two grouped-column strings stay null until assigned.
        /// </summary>
        public AplicacaoVinculacao()
        {
            CamposVinculacaoPaiEsquerda = new List<TabelaVerticalCampo>();
            CamposVinculacaoPaiDireita = new List<TabelaVerticalCampo>();
            CamposSelecionadosPaiEsquerda = new List<int>();
            CamposSelecionadosPaiDireita = new List<int>();

            CamposVinculacaoFilhoEsquerda = new List<TabelaVerticalCampo>();
            CamposVinculacaoFilhoDireita = new List<TabelaVerticalCampo>();
            CamposSelecionadosFilhoEsquerda = new List<int>();
            CamposSelecionadosFilhoDireita = new List<int>();
        }

        //Campos tabela pai
        public IEnumerable<TabelaVerticalCampo> CamposVinculacaoPaiEsquerda { get; set; }
        public IEnumerable<TabelaVerticalCampo> CamposVinculacaoPaiDireita { get; set; }
        public IEnumerable<int> CamposSelecionadosPaiEsquerda { get; set; }
        public IEnumerable<int> CamposSelecionadosPaiDireita { get; set; }
        public string AgrupadoColunasPai { get; set; }

        //Campos tabela filha
        public IEnumerable<TabelaVerticalCampo> CamposVinculacaoFilhoEsquerda { get; set; }
        public IEnumerable<TabelaVerticalCampo> CamposVinculacaoFilhoDireita { get; set; }
        public IEnumerable<int> CamposSelecionadosFilhoEsquerda { get; set; }
        public IEnumerable<int> CamposSelecionadosFilhoDireita { get; set; }
        public string AgrupadoColunasFilho { get; set; }
    }
}
