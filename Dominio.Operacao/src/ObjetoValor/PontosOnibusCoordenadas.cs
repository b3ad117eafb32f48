using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{/// <summary>
 /// Contem as informações das coordenadas dos pontos de ônibus de uma linha.
 /// </summary>
    [Serializable]
    public class PontosOnibusCoordenadas
    {
        /// <summary>
        /// Codigo 
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Codigo da forma do 'ponto', quando informado.
        /// </summary>
        public int CodigoForma { get; set; }

        /// <summary>
        /// Latitude.
        /// </summary>
        public double? Latitude { get; set; }

        /// <summary>
        /// Longitude.
        /// </summary>
        public double? Longitude { get; set; }

        /// <summary>
        /// Sequencia do ponto.
        /// </summary>
        public int Sequencia { get; set; }

        /// <summary>
        /// Descrição do Ponto de Ônibus.
        /// </summary>
        public string Descricao { set; get; }

        /// <summary>
        /// Fields below have no description.
        /// </summary>
        public int CodigoGrupoEntidade { get; set; }
        public List<Coordenada> Coordenadas { set; get; }
        public int CodigoPonto { get; set; }
        public int Tipo { get; set; }
        public int Raio { get; set; }
        /// <summary>
        /// Campo preenchido apenas quando se tratar de um planejamento.
        /// </summary>
        public int CodigoLinha { set; get; }
    }
}
