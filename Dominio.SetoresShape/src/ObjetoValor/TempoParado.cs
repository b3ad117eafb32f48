/*
 * Per-company stopped-time settings. They hold two optional thresholds, which HelperTempoParado
 * compares with hours and minutes stopped, and the vehicle types excluded from that check.
 */
#region Usings

using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Dominio.SetoresShape.ObjetoValor
{
    public class TempoParado
    {
        #region Propriedades

        public TimeSpan? TempoVeiculoParadoApartir { get; set; }
        public TimeSpan? TempoVeiculoParadoAcima { get; set; }
        public List<TiposVeiculosConfiguracaoUsuario> TiposVeiculosIgnorados { get; set; }

        #endregion
    }
}
