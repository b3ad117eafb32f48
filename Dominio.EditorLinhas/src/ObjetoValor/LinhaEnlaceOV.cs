/*
 * Extends the LinhaEnlace entity with OV collections of itinerary points, rotogramas, desvios and
 * PontosOnibus, plus an EnlaceAlterado flag; CarregarLinhaEnlacePorCodigoLinha fills it from
 * LinhaEnlace.
 */
using System.Collections.Generic;
using Contexto.EditorLinhas.Entidades;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class LinhaEnlaceOV : LinhaEnlace
    {
        public ICollection<ItinerarioEnlaceOV> EnlacesItinerarios { get; set; }
        public ICollection<RotogramaOV> Rotogramas { get; set; }
        public ICollection<EnlaceDesvioOV> Desvios { get; set; }
        public bool EnlaceAlterado { get; set; }
        public ICollection<PontoOnibusOV> PontosOnibus { get; set; }
    }
}
