/*
 * Links a vehicle code to one operation's code and description; VeiculoItemGrid shows a sequence
 * of these as its operation column.
 */
#region Usings

using InfraEstrutura.Geral;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Dominio.SetoresShape.ObjetoValor
{
    public class OperacaoVinculadaVeiculo
    {
        #region Propriedades

        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public string DescricaoOperacao { get; set; }

        #endregion
    }
}
