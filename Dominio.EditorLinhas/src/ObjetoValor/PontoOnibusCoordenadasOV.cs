/*
 * Carries one point row returned by the remote CarregarPontos query, passed through the services
 * unchanged: enlace, entity group and company codes, optional coordinates with a sequence, a
 * description, an optional centre and radius, a distance and a percentage distance, a type number
 * and a colour string.
 */
namespace Dominio.EditorLinhas.ObjetoValor
{
    public class PontoOnibusCoordenadasOV
    {
        public int Codigo { get; set; }
        public int CodigoEnlace { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int? Sequencia { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public double? CentroLatitude { get; set; }
        public double? CentroLongitude { get; set; }
        public int? Raio { get; set; }
        public int? Distancia { get; set; }
        public double? DistanciaPercentual { get; set; }
        public int Tipo { get; set; }
        public string Cor { get; set; }
    }
}
