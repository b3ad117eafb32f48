/*
 * Carries a company code and two stopped-vehicle thresholds that match the
 * TempoVeiculoParadoApartir and TempoVeiculoParadoAcima columns, which are seeded when a company
 * row is first created.
 */
using InfraEstrutura.Geral;
using System;
using System.Runtime.Serialization.Json;


namespace Dominio.SetoresShape.Comandos
{
    #region Comando
    public class TempoVeiculoParadoComando : Comando
    {
        #region Propriedades

        #region Públicas

        /// <summary>
        /// Held as DateTime. The company-row defaults put such thresholds on the default date with
        /// a time of day added, for example 00:30 for this one.
        /// </summary>
        public DateTime TempoParadoApartir { get; set; }

        public DateTime TempoParadoAcima { get; set; }

        public int CodigoEmpresa { get; set; }

        #endregion

        #region Privadas
        #endregion

        #endregion


        public TempoVeiculoParadoComando(DateTime tempoParadoApartir, DateTime tempoParadoAcima, int codigoEmpresa)
        {
            TempoParadoAcima = tempoParadoAcima;
            TempoParadoApartir = tempoParadoApartir;
            CodigoEmpresa = codigoEmpresa;
        }
    }
    #endregion
}
