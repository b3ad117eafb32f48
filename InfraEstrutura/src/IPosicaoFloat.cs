/*
 * Same latitude and longitude pair as IPosicao, but as single-precision floats.
 */
namespace InfraEstrutura
{
    public interface IPosicaoFloat
    {
        float Latitude { get; set; }
        float Longitude { get; set; }
    }
}
