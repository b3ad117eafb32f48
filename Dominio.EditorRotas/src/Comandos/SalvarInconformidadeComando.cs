/*
 * Carries a batch of InconformidadesTrechos records to save, plus a flag that tells whether they
 * apply to temporary route data.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    public class SalvarInconformidadeComando : Comando
    {
        #region Propriedades

        public IEnumerable<InconformidadesTrechos> InconformidadesTrechos { get; set; }

        public bool Temp { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Stores the sequence by reference, with no copy or null check, so an empty or null input
        /// reaches whoever consumes the command unchanged.
        /// </summary>
        public SalvarInconformidadeComando(IEnumerable<InconformidadesTrechos> inconformidades, bool temp)
        {
            InconformidadesTrechos = inconformidades;
            Temp = temp;
        }

        #endregion Construtores
    }
}
