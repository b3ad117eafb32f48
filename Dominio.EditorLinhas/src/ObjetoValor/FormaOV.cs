/*
 * Subclasses Forma unchanged; CarregarEntidades returns the remote list directly as this type.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class FormaOV : Forma
    {
    }
}
