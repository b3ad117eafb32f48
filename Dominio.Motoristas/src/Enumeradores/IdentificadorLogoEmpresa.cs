/*
 * A single member whose Description holds a company logo identifier string.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum IdentificadorLogoEmpresa
    {
        [Description("logo_empresa_vital")]
        Vital = 1
    }
}
