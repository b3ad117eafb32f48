using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;
using Dominio.EditorLinhas.ObjetoValor;

namespace Dominio.EditorLinhas.ObjetoValor
{
    /// <summary>
    /// Holds one entry of LinhaEnlaceOV.PontosOnibus: its code, the enlace code, an optional entity
    /// group, a sequence, a distance and a percentage distance, and its coordinates as a
    /// FormaCoordenadaOV.
    /// </summary>
    public class PontoOnibusOV
    {
        public int Codigo { get; set; }
        public int CodigoEnlace { get; set; }
        public int? CodigoGrupoEntidade { get; set; }
        public int? Sequencia { get; set; }
        public int? Distancia { get; set; }
        public double? DistanciaPercentual { get; set; }

        public FormaCoordenadaOV Coordenadas { get; set;}
    }
}
