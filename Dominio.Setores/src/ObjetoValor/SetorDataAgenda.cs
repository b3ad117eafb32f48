/*
 * Pairs a sector code with one scheduled date.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorDataAgenda
    {
        public int CodigoSetor { get; set; }
        public DateTime Data { get; set; }
    }
}
