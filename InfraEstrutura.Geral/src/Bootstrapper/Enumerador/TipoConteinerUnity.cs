/*
 * Names two Unity containers, application and data; each Description attribute repeats its
 * member's name.
 */
using System.ComponentModel;

namespace InfraEstrutura.Geral.Bootstrapper.Enumerador
{
    public enum TipoConteinerUnity
    {
        [Description("ContainerAplicacao")]
        ContainerAplicacao,

        [Description("ContainerDados")]
        ContainerDados
    }
}
