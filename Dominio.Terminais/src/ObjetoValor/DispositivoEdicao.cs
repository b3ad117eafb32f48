/*
 * Carries a device's editable data, including its panel link and active state, plus a status text
 * computed from that state.
 */
using Contexto.Terminais.Tipos;
using System;

namespace Dominio.Terminais.ObjetoValor
{
    public class DispositivoEdicao
    {
        public int Codigo { get; set; }
        public int CodigoPainel { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public string Local { get; set; }
        public string Identificador { get; set; }
        public TiposLogicos VinculadoPainel { get; set; }
        public int Ativo { get; set; }

        /// <summary>
        /// Recomputed on every read by passing Ativo to StatusDispositivoEdicao.GetValue, so it
        /// always follows the current Ativo value.
        /// </summary>
        public string DescricaoStatus
        {
            get
            {
                return Dominio.Terminais.Enumeradores.StatusDispositivoEdicao.GetValue(Ativo);
            }
        }

        private DateTime _DataAtualizacaoStatus;


        /// <summary>
        /// The stored value is kept as given, and every read converts it to UTC. A Local value is
        /// shifted, a Utc value stays the same, and an Unspecified value is treated as local time.
        /// </summary>
        public DateTime DataAtualizacaoStatus
        {
            get { return _DataAtualizacaoStatus.ToUniversalTime(); }
            set { _DataAtualizacaoStatus = value; }
        }
    }
}
