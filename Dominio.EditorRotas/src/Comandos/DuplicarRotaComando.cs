/*
 * Wraps a RotaDuplicacao value that describes the route to duplicate, so the value can travel as a
 * command.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por duplicar uma rota.
    /// </summary>
    public class DuplicarRotaComando : Comando
    {
        #region Propriedades

        public RotaDuplicacao Rota { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Leaves Rota null until it is assigned through the property.
        /// </summary>
        public DuplicarRotaComando()
        {
            //Construtor vazio
        }

        public DuplicarRotaComando(RotaDuplicacao rota)
        {
            Rota = rota;
        }

        #endregion Construtores
    }
}
