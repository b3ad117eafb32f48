/*
 * Builds an "INF" request for one vehicle. Setters store the date, driver, collector and line, and
 * the getters render them as text fields, with the literal NULL for missing values.
 */
using System;
using InfraEstrutura;

namespace Dominio.Operacao.ObjetoValor.Cortex
{
    public class INF : IPOSINF
    {
        private string _identificadorveiculo;
        private DateTime? _datahora;
        private string _motorista;
        private string _cobrador;
        private string _linha;

        public string IDENTIFICADORVEICULO { get { return this._identificadorveiculo; } set { this._identificadorveiculo = value; } }
        /// <summary>
        /// Write-only; the stored date comes back only as DDATA.
        /// </summary>
        public DateTime? DATAHORA { set { this._datahora = value; } }
        public string MOTORISTA { set { this._motorista = value; } }
        public string COBRADOR { set { this._cobrador = value; } }
        public string LINHA { set { this._linha = value; } }

        /// <summary>
        /// Renders as D followed by fourteen digits, year through second, or NULL when no date was
        /// set.
        /// </summary>
        public string DDATA { get { return (this._datahora.HasValue ? "D" + (this._datahora.Value).ToString("yyyyMMddHHmmss") : "NULL"); } }
        /// <summary>
        /// The text fields are sent as the literal NULL when unset.
        /// </summary>
        public string CAMPO1 { get { return (this._motorista ?? "NULL").ToString(); } }
        public string CAMPO2 { get { return (this._cobrador ?? "NULL").ToString(); } }
        public string CAMPO3 { get { return (this._linha ?? "NULL").ToString(); } }
        public string SOLICITACAO { get { return "INF"; } }
    }
}
