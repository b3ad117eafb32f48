/*
 * Subclasses FormaCoordenada unchanged; the terminal lookup builds these for a terminal's points.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class FormaCoordenadaOV : FormaCoordenada
    {
    }
}
