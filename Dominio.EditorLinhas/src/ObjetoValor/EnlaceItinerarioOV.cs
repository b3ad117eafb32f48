/*
 * Subclasses LinhaEnlaceItinerario without adding members, so it carries exactly the entity's
 * data.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;
using Dominio.EditorLinhas.ObjetoValor;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class EnlaceItinerarioOV : LinhaEnlaceItinerario
    {
    }
}
