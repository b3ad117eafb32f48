/*
 * Bundles the input for saving step 1 of the route editor: the sequence of PontosTrecho points,
 * the route code and a state string. The constructor copies them as given.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por salvar a etapa 1.
    /// </summary>
    public class SalvarEtapa1Comando : Comando
    {
        #region Propriedades

        /// <summary>
        /// Keeps the caller's IEnumerable reference, so a lazily evaluated sequence is not
        /// materialized here.
        /// </summary>
        public IEnumerable<PontosTrecho> pontos { get; set; }

        public int codigoRota { get; set; }

        public string estado { get; set; }

        #endregion Propriedades

        #region Construtores

        public SalvarEtapa1Comando(IEnumerable<PontosTrecho> pontos, int codigoRota, string estado)
        {
            this.pontos = pontos;
            this.codigoRota = codigoRota;
            this.estado = estado;
        }

        #endregion Construtores
    }
}
