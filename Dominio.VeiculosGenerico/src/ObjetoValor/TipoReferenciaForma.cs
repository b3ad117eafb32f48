using Contexto.VeiculosGenerico.Entidades;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Classe que representa o Objeto de Valor do tipo de referencia em dados minimos a ser carregada no mapa assim qeu o mesmo iniciar
    /// </summary>
    public class TipoReferenciaForma
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Raw icon bytes for drawing the type on the map.
        /// </summary>
        public byte[] Icone { get; set; }
    }
}
