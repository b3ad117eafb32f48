/*
 * Values start at 1, so default(StatusSensor) matches no member. Each Description repeats its
 * member name.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum StatusSensor
    {
        [System.ComponentModel.Description("Ligado")]
        Ligado = 1,
        [System.ComponentModel.Description("Desligado")]
        Desligado = 2,
        [System.ComponentModel.Description("Desconhecido")]
        Desconhecido = 3
    }
}
