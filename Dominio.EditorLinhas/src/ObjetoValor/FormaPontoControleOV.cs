/*
 * Declares an empty class with default internal access, so other assemblies cannot see it.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;
using Dominio.EditorLinhas.ObjetoValor;

namespace Dominio.EditorLinhas.ObjetoValor
{
    class FormaPontoControleOV
    {
    }
}
