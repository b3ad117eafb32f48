/*
 * Extends TerminalCoordenadas with an IEnumerable of coordinates, unlike TerminalCoordenadaOV's
 * ICollection.
 */
using Contexto.EditorLinhas.Entidades;
using System.Collections.Generic;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class TerminalOV : TerminalCoordenadas
    {
        public IEnumerable<FormaCoordenadaOV> Coordenadas { get; set; }
    }
}
