/*
 * Extends the app table configuration with the fields of its configuration table and vertical
 * table, the field codes chosen for the left and right sides, and a grouped-columns string.
 */
namespace Dominio.Controle.ObjetoValor
{
    using System.Collections.Generic;

    using Contexto.Controle.Entidades.TebelasConfiguracao;
    using Contexto.Controle.Entidades.TabelasVerticais;

    public class AplicacaoTabela : ConfiguracaoAppTabela
    {
        /// <summary>
        /// Starting each collection as an empty list lets readers enumerate a new instance without
        /// null checks.
        /// </summary>
        public AplicacaoTabela()
        {
            CamposSelecionadosDireita = new List<int>();
            CamposSelecionadosEsquerda = new List<int>();
            CamposTabelaConfiguracao = new List<TabelaVerticalCampo>();
            CamposTabelaVertical = new List<TabelaVerticalCampo>();
        }

        public IEnumerable<TabelaVerticalCampo> CamposTabelaConfiguracao { get; set; }
        public IEnumerable<TabelaVerticalCampo> CamposTabelaVertical { get; set; }
        public IEnumerable<int> CamposSelecionadosEsquerda { get; set; }
        public IEnumerable<int> CamposSelecionadosDireita { get; set; }
        public string AgrupadoColunas { get; set; }

    }
}
