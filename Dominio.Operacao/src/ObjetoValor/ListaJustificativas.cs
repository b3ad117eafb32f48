/*
 * Holds two separate lists of Justificativas: the general ones and those used for invalidation.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    public class ListaJustificativas
    {
        public List<Justificativas> Justificativas { get; set; }
        public List<Justificativas> JustificativasInvalidacao { get; set; }
    }
}
