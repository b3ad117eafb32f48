/*
 * Carries what is needed to switch a route's mobile flag on or off: the route code, the wanted
 * state and the company code. AlterarMobileRotaManipulacaoComando turns Ativo into the stored flag
 * and checks the company.
 */
#region Imports

using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por ativar ou desativar a rota no mobile.
    /// </summary>
    public class AlterarMobileRotaComando : Comando
    {
        #region Propriedades

        public int CodigoRota { get; set; }

        public bool Ativo { get; set; }

        public int CodigoEmpresa { get; set; }

        #endregion Propriedades

        #region Construtores

        public AlterarMobileRotaComando(int codigoRota, bool ativo, int codigoEmpresa)
        {
            Ativo = ativo;
            CodigoRota = codigoRota;
            CodigoEmpresa = codigoEmpresa;
        }

        #endregion Construtores
    }
}
