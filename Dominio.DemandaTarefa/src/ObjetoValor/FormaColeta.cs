using System;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    /// <summary>
    /// Entidade referente ao cadastro de forma de coleta
    /// </summary>
    public class FormaColeta
    {
        /// <summary>
        /// Código
        /// <para>(PK) (NOT NULL) (IDENTITY)</para>
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Cor para aplicar a forma no mapa
        /// </summary>
        public string Cor { get; set; }
        /// <summary>
        /// Tipo da forma de coleta
        /// <code>
        /// 0 = Polígono
        /// 1 = Linha
        /// </code>
        /// </summary>
        public int Tipo { get; set; }
        /// <summary>
        /// Indica se a forma coleta esta apagada
        /// </summary>
        public string Apagado { get; set; }
        /// <summary>
        /// Código da empresa
        /// </summary>
        public Nullable<int> CodigoEmpresa { get; set; }
        /// <summary>
        /// Descrição da forma coleta
        /// </summary>        
        public string Descricao { get; set; }
        /// <summary>
        /// Identificador único para guardar no mobile, é a concatenação do máximo relacionada com a Empresa+Data e hora atual
        /// </summary>
        public string Identificador { get; set; }
        /// <summary>
        /// Situação da Forma
        /// </summary>
        public int StatusForma { get; set; }
        /// <summary>
        /// Coordenadas da Forma
        /// </summary>
        public virtual ICollection<FormaColetaCoordenada> Coordenadas { get; set; }
        /// <summary>
        /// Código do Grupo, caso ele esteja atrelado a algum grupo
        /// </summary>
        public int CodigoGrupo { get; set; }
    }
    /// <summary>
    /// Entidade de relacionamento com forma de coleta
    /// <para>
    /// Mantém as coordenadas de uma determinada forma de coleta na sequência ordenada
    /// </para>
    /// </summary>
    public class FormaColetaCoordenada
    {
        /// <summary>
        /// Código
        /// <para>(PK) (NOT NULL) (IDENTITY)</para>
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Código da forma coleta
        /// <para>(FK) (NOT NULL)</para>
        /// <para>Tabela Apoio: Forma</para>
        /// </summary>
        public int CodigoForma { get; set; }
        /// <summary>
        /// Latitude
        /// </summary>
        public double Latitude { get; set; }
        /// <summary>
        /// Longitude
        /// </summary>       
        public double Longitude { get; set; }
        /// <summary>
        /// Sequência de exibição no mapa
        /// </summary>
        public int Sequencia { get; set; }
        /// <summary>
        /// Navegação para forma de coleta
        /// </summary>
        public virtual FormaColeta Forma { get; set; }
        /// <summary>
        /// Código para agrupar coordenadas (poligonos e linha), para não dar o cruzamento de uma linha com outra dentro do mapa
        /// </summary>
        public int Agrupamento { get; set; }
    }
}
