using System;
namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Objeto contendo o ultimo valor de trena enviado por um veiculo
    /// </summary>
    public class TVeiculoUltimaTrena
    {
        /// <summary>
        /// Codigo do Veiculo
        /// </summary>
        public int CodigoVeiculo { get; set; }
        /// <summary>
        /// Codigo do Dispositivo
        /// </summary>
        public int CodigoDispositivo { get; set; }
        /// <summary>
        /// Data do pacote em horario local
        /// </summary>
        public DateTime? DataHora { get; set; }
        /// <summary>
        /// Data do pacote em horario GMT
        /// </summary>
        public DateTime? DataHoraGMT { get; set; }
        /// <summary>
        /// Valor retornado da trena em milimetros
        /// </summary>
        public int Valor { get; set; }
    }
}
