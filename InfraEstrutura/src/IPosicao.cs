/*
 * Declares a read-write latitude and longitude pair in double precision.
 */
namespace InfraEstrutura
{
    public interface IPosicao
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
    }
}
