/*
 * Names the driver vertical table in its Description; Motorista is 2.
 */
namespace Dominio.Veiculos.Enumeradores
{
    using System.ComponentModel;

    public enum TabelasVerticaisConfiguracao
    {
        [Description("TB_MOTORISTAS_VERT")]
        Motorista = 2,
    }
}
