/*
 * Declares an internal class that has no members.
 */
using Dominio.EditorLinhas.ObjetoValor;
using Dominio.EditorLinhas.Enumeradores;

namespace Dominio.EditorLinhas.Contratos.Aplicacao
{
    class LinhaVO
    {
    }
}
