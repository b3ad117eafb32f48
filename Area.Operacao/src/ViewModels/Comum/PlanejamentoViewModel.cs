/*
 * Copies the links, deviation links, shapes, control lines and line description from a
 * PlanejamentoDE into a view model. The lists are assigned by reference, not copied.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.ViewModels.Comum
{
    public class PlanejamentoViewModel
    {
        public string DescricaoLinha { get; set; }

        public string CorEnlace { get; set; }

        public List<LinhaEntidade> Controles { get; set; }

        public List<LinhaEnlace> Enlaces { get; set; }

        public List<Forma> Formas { get; set; }

        public List<EnlaceDesvio> EnlacesDesvios { get; set; }

        /// <summary>
        /// CorEnlace is not set here, so it stays null until a caller assigns it.
        /// </summary>
        public PlanejamentoViewModel(PlanejamentoDE objPlanejamentoDE)
        {
            this.Enlaces = objPlanejamentoDE.Enlaces;
            this.EnlacesDesvios = objPlanejamentoDE.EnlacesDesvios;
            this.Formas = objPlanejamentoDE.Formas;
            this.Controles = objPlanejamentoDE.Controles;
            this.DescricaoLinha = objPlanejamentoDE.DescricaoLinha;
        }
    }
}
