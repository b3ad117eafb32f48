/*
 * Kinds of entry; Funcao is 1, described by "F".
 */
using System.ComponentModel;

namespace Dominio.EditorRD.Enumeradores
{
    public enum TipoApontamento
    {
        [Description("F")]
        Funcao = 1
    }
}
