/*
 * Subclasses LinhaEntidade without adding members, keeping the entity's data under an OV type.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class LinhaEntidadeOV : LinhaEntidade
    {
    }
}
