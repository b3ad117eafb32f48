/*
 * Location precision kinds numbered 1 to 4. The default value, 0, matches no member.
 */
namespace InfraEstrutura.Utils
{
    /// <summary>
    /// <para>Essencialmente logradouro</para>
    /// </summary>
    public enum LocationTypeOrder
    {
        RoofTop = 1,
        GeometricCenter = 2,
        Approximate = 3,
        RangeInterpolated = 4
    }
}
