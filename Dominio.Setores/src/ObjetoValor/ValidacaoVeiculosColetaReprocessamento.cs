/*
 * Groups, for one sector, the collection vehicles with their realized sector, entry range,
 * registration and start and end times, used for reprocessing checks.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class ValidacaoVeiculosColetaReprocessamento
    {
        /// <summary>
        /// SETORES.CODIGO
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        /// <see cref="VeiculosColetaReprocessamento"/>
        /// </summary>
        public List<VeiculosColetaReprocessamento> VeiculosColetas { get; set; }
    }
}
