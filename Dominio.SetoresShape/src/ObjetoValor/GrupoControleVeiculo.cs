/*
 * Links a vehicle code to one control group's code and description; VeiculoItemGrid shows a
 * sequence of these as its control-group column.
 */
#region Usings

using InfraEstrutura.Geral;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Dominio.SetoresShape.ObjetoValor
{
    public class GrupoControleVeiculo
    {
        #region Propriedades

        public int CodigoVeiculo { get; set; }
        public int CodigoGrupoControle { get; set; }
        public string DescricaoGrupoControle { get; set; }

        #endregion
    }
}
