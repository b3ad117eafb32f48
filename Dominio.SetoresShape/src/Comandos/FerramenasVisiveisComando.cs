/*
 * Carries a company code and a location-tool visibility string to the handler that stores the
 * string on the company-wide configuration row.
 */
using InfraEstrutura.Geral;
using System.Runtime.Serialization.Json;


namespace Dominio.SetoresShape.Comandos
{
    #region Comando
    public class FerramenasVisiveisComando : Comando
    {
        #region Propriedades

        #region Públicas

        public string FerramentoLocalizacao { get; set; }
        /// <summary>
        /// The constructor does not set Deslize, so it stays 0 unless assigned afterwards, and the
        /// handler here never reads it.
        /// </summary>
        public int Deslize { get; set; }
        public int CodigoEmpresa { get; set; }

        #endregion

        #region Privadas

        #endregion

        #endregion

        public FerramenasVisiveisComando(string ferramentoLocalizacao, int codigoEmpresa)
        {
            FerramentoLocalizacao = ferramentoLocalizacao;
            CodigoEmpresa = codigoEmpresa;
        }
    }
    #endregion
}
