using System.Collections.Generic;
using Area.Comum.Util;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para servir como entity
        Modelo de uso: QueryDatabase
        </summary>**/
    public class LocalidadeViewModel
    {
            public string Descricao {get;set;}
            public double Latitude {get;set;}
            public double Longitude {get;set;}   
            /// <summary>
            /// Areas stay null until they are assigned.
            /// </summary>
            public List<AreaViewModel> Areas { get; set; }
    }
    public class AreaViewModel
    {
        /// <summary>
        /// The polygon vertices in degrees.
        /// </summary>
        public List<Posicao> Coordenadas { get; set; }
    }
}
