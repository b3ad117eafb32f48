/*
 * Carries a user's two integer marker limits for one company; the handler in this document saves
 * Agrupamento as LimiteAgrupamentoVeiculo and Deslize as LimiteDeslizeVeiculo on that user's
 * configuration row.
 */
using InfraEstrutura.Geral;
using System.Runtime.Serialization.Json;


namespace Dominio.SetoresShape.Comandos
{
    #region Comando
    public class ConfiguracoesMarkersComando : Comando
    {
        #region Propriedades

        #region Públicas
        public int Agrupamento { get; set; }
        public int Deslize { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoEmpresa { get; set; }
        #endregion

        #endregion

        /// <summary>
        /// Callers pass the user code before the company code.
        /// </summary>
        public ConfiguracoesMarkersComando(int agrupamento, int deslize, int codigoUsuario, int codigoEmpresa)
        {
            Agrupamento = agrupamento;
            Deslize = deslize;
            CodigoEmpresa = codigoEmpresa;
            CodigoUsuario = codigoUsuario;
        }


    }
    #endregion
}
