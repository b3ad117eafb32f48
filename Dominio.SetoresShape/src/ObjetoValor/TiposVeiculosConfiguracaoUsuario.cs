/*
 * Describes one vehicle type in a user configuration; HelperTempoParado matches listed entries
 * only by Codigo to skip stopped-time checks.
 */
#region Usings

using InfraEstrutura.Geral;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Dominio.SetoresShape.ObjetoValor
{
    public class TiposVeiculosConfiguracaoUsuario
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public bool IgnorarTempoParado { get; set; }

        #endregion
    }
}
