using Contexto.Veiculos.Entidades;
using System;
using System.Collections.Generic;
using System.Web;

namespace Area.Veiculos.Helpers
{
    /// <summary>
    /// Auxiliar para mostrar a cidade atual na tela de operações
    /// </summary>
    public static class HelperOperacoes
    {
        private static List<Operacoes> _operacoes;

        /// <summary>
        /// Retorna a lista de operações
        /// </summary>
        public static List<Operacoes> Operacoes
        {
            get { return _operacoes; }
            set
            {
                _operacoes = value;
                // isFeriado is computed once, when the list is assigned, against the clock at that
                // moment; it is not updated as time passes.
                _operacoes.ForEach(o => o.isFeriado = o.HoraInicioVerao <= DateTime.Now && o.HoraFimVerao >= DateTime.Now);
            }
        }
    }
}
