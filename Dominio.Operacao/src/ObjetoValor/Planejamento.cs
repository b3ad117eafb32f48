/*
 * Serializable bundle of a line's planning data: active and inactive links, detours, the colors
 * for links and detours, and bus stop coordinates.
 */
using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class Planejamento
    {
        public IList<LinhaEnlace> Enlaces { get; set; }
        public IList<EnlaceDesvio> Desvios { get; set; }
        public string CorEnlace { get; set; }
        public string CorDesvio { get; set; }
        public IEnumerable<PontosOnibusCoordenadas> PontosOnibus { set; get; }
        public IEnumerable<LinhaEnlace> EnlacesInativos { get; set; }
    }
}
