/*
 * Serializable pairing of a line terminal with a list of control points.
 */
using System;
using System.Collections.Generic;
using Contexto.Operacao.Entidades;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class TerminalPontoControle
    {
        public LinhaTerminal Terminal { get; set; }
        public List<LinhaEntidade> PontosControle { get; set; }
    }
}
