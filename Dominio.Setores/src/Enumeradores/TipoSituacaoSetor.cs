/*
 * Sector situations numbered from one, each with display text in Description, so the default value
 * zero matches none of the members.
 */
using System.ComponentModel;

namespace Dominio.Setores.Enumeradores
{
    public enum TipoSituacaoSetor : int
    {
        [Description("ATIVO")]
        Ativo = 1,

        [Description("EXECUTADO")]
        Executado = 2,

        [Description("AGUARDANDO")]
        Aguardando = 3,

        [Description("FORA AGENDA")]
        ForaDaAgenda = 4,

        [Description("INEXISTENTE")]
        Inexistente = 5
    }
}
