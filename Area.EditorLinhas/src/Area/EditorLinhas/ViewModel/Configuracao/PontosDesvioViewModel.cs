/*
 * Describes one point of a detour: its integer coordinates, its sequence, its distance and
 * percentage, and its optional rotograma link.
 */
namespace Area.EditorLinhas.ViewModel.Configuracao
{
    
    /// <summary>
    /// Representação da entidade pontos de dessvio
    /// </summary>
    public class PontosDesvioViewModel
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoDesvio { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Sequencia { get; set; }
        public int? Distancia { get; set; }
        /// <summary>
        /// This is a nullable float. Nothing here derives it from Distancia, so both must be set by
        /// the caller.
        /// </summary>
        public float? DistanciaPercentual { get; set; }
        public int? CodigoRotograma { get; set; }

        #endregion
    }
}
