/*
 * Holds one shared list of Operacoes, reachable from anywhere through a static property. Assigning
 * the list also sets each operation's isFeriado to whether the current local time falls
 * inclusively between its HoraInicioVerao and HoraFimVerao.
 */
using Contexto.Comum.Entidades;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Dominio.Operacao.Helpers
{
    public static class HelperOperacoes
    {
        private static List<Operacoes> _operacoes;

        public static List<Operacoes> Operacoes
        {
            get
            {
                return _operacoes;
            }
            set
            {
                _operacoes = value;

                // The flag is computed once, at assignment, so it keeps that value until the list
                // is assigned again; a null list is stored without touching anything.
                _operacoes?.ForEach(o => o.isFeriado = (o.HoraInicioVerao <= DateTime.Now && o.HoraFimVerao >= DateTime.Now));

            }
        }
    }
}
