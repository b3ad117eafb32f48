/*
 * Extends the TerminalCoordenadas entity with a collection of FormaCoordenadaOV coordinates, the
 * type the cache contract stores.
 */
using Contexto.EditorLinhas.Entidades;
using System.Collections.Generic;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class TerminalCoordenadaOV : TerminalCoordenadas
    {
        public ICollection<FormaCoordenadaOV> Coordenadas { get; set; }
    }
}
