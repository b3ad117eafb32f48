/*
 * Holds what is needed to save step 3 of a route, its pacmans: the route code, whether the
 * temporary route is targeted, and the PacmansMapa list.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável salvar a etapa 3 (Pacmans).
    /// </summary>
    public class SalvarPacmansRotaComando : Comando
    {
        #region Propriedades

        public int CodigoRota { get; set; }

        public bool RotaTemp { get; set; }

        public IEnumerable<PacmansMapa> Pacmans { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Accepts a List but exposes it as IEnumerable. The same list instance is kept, so later
        /// changes the caller makes to it are visible through Pacmans.
        /// </summary>
        public SalvarPacmansRotaComando(int codigoRota, bool rotaTemp, List<PacmansMapa> pacmans)
        {
            CodigoRota = codigoRota;
            Pacmans = pacmans;
            RotaTemp = rotaTemp;
        }

        #endregion Construtores
    }
}
