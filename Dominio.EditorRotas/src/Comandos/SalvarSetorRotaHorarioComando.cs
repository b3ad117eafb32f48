/*
 * Carries the schedule entries of a sector route for saving, together with the route code, an
 * average speed and the temporary-route flag.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por salvar os horários de uma rota do setor.
    /// </summary>
    public class SalvarSetorRotaHorarioComando : Comando
    {
        #region Propriedades

        public int codigoRota { get; set; }

        /// <summary>
        /// The constructor does not set this value, so it stays 0 unless assigned through the
        /// property after construction.
        /// </summary>
        public float velocidadeMedia { get; set; }

        public bool rotaTemp { get; set; }

        public IEnumerable<RotaHorarios> listaSetorRotaHorario { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Takes the route code, the RotaHorarios sequence and the temporary flag. velocidadeMedia
        /// is not among the parameters.
        /// </summary>
        public SalvarSetorRotaHorarioComando(int codigoRota, IEnumerable<RotaHorarios> listaSetorRotaHorario, bool rotaTemp)
        {
            this.codigoRota = codigoRota;
            this.listaSetorRotaHorario = listaSetorRotaHorario;
            this.rotaTemp = rotaTemp;
        }

        #endregion Construtores
    }
}
