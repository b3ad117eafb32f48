using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações de pontos periódicos
    /// </summary>
    public class TPontoPeriodico
    {
        #region Propriedades

        /// <summary>
        /// Veículo que originou o resultado
        /// </summary>
        public int CodigoAVL { get; set; }

        /// <summary>
        /// Código do veículo a ser analisado
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Data Hora da ocorrência do evento de periódico
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        /// Identificador do equipamento
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Última localização do equipamento
        /// </summary>
        public int Latitude { get; set; }

        /// <summary>
        /// Dicionário de dados -> [Logradouro]
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Última localização do equipamento
        /// </summary>
        public int Longitude { get; set; }

        /// <summary>
        /// Dicionário de dados -> [NumeroSerie]
        /// </summary>
        public string NumeroSerie { get; set; }

        /// <summary>
        /// Dicionário de dados -> [Placa]
        /// </summary>
        public string Placa { get; set; }

        /// <summary>
        /// Estado do Sinal GSM/GPRS/GSM do equipamento
        /// </summary>
        public int SinalCelular { get; set; }

        /// <summary>
        /// Estado do Sinal GPS do equipamento
        /// </summary>
        public int SinalGPS { get; set; }

        /// <summary>
        /// Última velocidade do veículo
        /// </summary>
        public int Velocidade { get; set; }

        /// <summary>
        /// Último registro integral ou decimal que o dispositivo enviou de odômetro
        /// </summary>
        public Double Hodometro { get; set; }

        /// <summary>
        /// Último registro integral que o dispositivo enviou de horímetro
        /// </summary>
        public int Horimetro { get; set; }

        /// <summary>
        /// Indica se o ponto periódico será utilizado para permitir NotificarRast
        /// aos veículos que estão parados
        /// </summary>
        public string Parado { get; set; }

        /// <summary>
        /// Direcao atual do veículo
        /// </summary>
        public int Direcao { get; set; }

        /// <summary>
        /// Tipo de ponto periodico a ser utilizado (Rotulo)
        /// </summary>
        public String Tipo { get; set; }

        /// <summary>
        /// Observação associada a este ponto
        /// </summary>
        public String Observacao { get; set; }

        /// <summary>
        /// Se <b>S</b> o evento será inserido na HistoricoPeriodicoG, caso
        /// houver mais de um em < set[Servidor-Notificacao-Rastreamento-DelayPeriodicoG] > segundos apenas 
        /// o primeiro será persistido
        /// </summary>
        public string InserirPeriodico { get; set; }

        /// <summary>
        /// Código do Último Periódico armazenado no banco de dados (não utilizado mais)
        /// </summary>
        public int CodigoUltimoPeriodico { get; set; }

        /// <summary>
        /// Maneira como será exibida na mensagem de alarme a data do último periódico
        /// </summary>
        public string DisplayUltimoPeriodico
        {
            // Day-first display format with 24-hour clock, e.g. 05/03/2024 14:07:09. The format
            // uses the current culture's date separator.
            get { return DataHora.ToString("dd/MM/yyyy HH:mm:ss"); }
        }

        /// <summary>
        /// Maneira como será exibida na mensagem de alarme a data do último periódico
        /// </summary>
        public string TimestampUltimoPeriodico
        {
            // "HH" is the 24-hour clock, so 02:07 and 14:07 give different timestamps;
            // values sort by time across noon. Example: 14:07:09 gives ...140709.
            get { return DataHora.ToString("yyyyMMddHHmmss"); }
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TPontoPeriodico() { }

        #endregion
    }
}
