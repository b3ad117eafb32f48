/*
 * green is 0 and therefore the default. Each Description holds the member name, which can be read
 * through reflection.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public enum PopUpVeiculoAlerta
    {
        [System.ComponentModel.Description("green")]
        green = 0,

        [System.ComponentModel.Description("red")]
        red = 1,

        [System.ComponentModel.Description("yellow")]
        yellow = 2
    }
}
