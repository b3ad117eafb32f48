/*
 * Holds a shared list of operations and marks each one as a holiday when it is assigned.
 */
using Contexto.Veiculos.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Helpers
{
    public static class HelperOperacoes
    {
        private static List<Operacoes> _operacoes;
        public static List<Operacoes> Operacoes
        {
            get { return _operacoes; }
            set
            {
                _operacoes = value;

                // Both bounds are inclusive, and the flag is computed once at assignment and is
                // not refreshed on later reads.
                _operacoes.ForEach(o => o.isFeriado = o.HoraInicioVerao <= DateTime.Now && o.HoraFimVerao >= DateTime.Now);
            }
        }
    }
}
