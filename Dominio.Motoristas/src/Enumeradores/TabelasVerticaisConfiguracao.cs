/*
 * A single member, value 2, whose Description holds a table name.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum TabelasVerticaisConfiguracao
    {
        [Description("TB_MOTORISTAS_VERT")]
        Motorista = 2
    }
}
