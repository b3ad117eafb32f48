/*
 * Alarm raised for a vehicle, holding the device position, address, timing, status text and links
 * to its event, dynamic informations and parameters. Flags such as Status, Processado and
 * Estornado are kept as strings. The odometer stays split in Hodometro1 and Hodometro2, with no
 * combined property.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Alarme gerado para um veículo (VEICULOS_ALARMES).
    /// </summary>
    [Serializable]
    public class VeiculoAlarme
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoAVL { get; set; }
        public int CodigoDispositivo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Nullable references such as CodigoUsuario store null when the alarm has no such link.
        /// </summary>
        public int? CodigoUsuario { get; set; }
        public DateTime? DataHoraAlarme { get; set; }
        public DateTime? DataHoraTermino { get; set; }
        public string Observacao { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Coordinates are integers, as in RastreamentoPeriodico.
        /// </summary>
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public int? Velocidade { get; set; }
        public int? SinalGPS { get; set; }
        public int? Direcao { get; set; }
        public int? NivelAcesso { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string Mensagem { get; set; }
        public int? RegraOrigem { get; set; }
        public DateTime? EventoRelacaoDataHora { get; set; }
        public int? EventoRelacaoLatitude { get; set; }
        public int? EventoRelacaoLongitude { get; set; }
        public int? CodigoInconformPacMan { get; set; }
        public string EventoRelacaoOS { get; set; }
        public string CodigoOS { get; set; }
        public int? CodigoSetorCumprimento { get; set; }
        public int? TipoAtraso { get; set; }
        public string Processado { get; set; }
        public string AguardoHistorico { get; set; }
        /// <summary>
        /// This property is not nullable, so a new alarm left unset carries DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        public int? CodigoLinha { get; set; }
        public int? CodigoRegistroTerminal { get; set; }
        public int? CodigoAlarmesJustificativas { get; set; }
        public int? CodigoAlarmePai { get; set; }
        public string Motorista { get; set; }
        /// <summary>
        /// Read both parts together. RastreamentoPeriodico shows how such a pair is rebuilt into
        /// one double with three decimal digits.
        /// </summary>
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }
        public int? Horimetro { get; set; }
        public int? CodigoRegistroTerminalOcorrenc { get; set; }
        public int? CodigoJustificativaInvalidacao { get; set; }
        public int? CodigoJustificativaTabVertical { get; set; }
        public DateTime? DataHoraFim { get; set; }
        public string Estornado { get; set; }
        public int? CodigoAlarmeOrigem { get; set; }
        /// <summary>
        /// CodigoOperacao is a plain int and defaults to 0 when unset, unlike the nullable codes
        /// around it.
        /// </summary>
        public int CodigoOperacao { get; set; }
        public string IdentificadorDispositivoEvento { get; set; }

        /// <summary>
        /// Virtual navigations let Entity Framework proxies load the event, informations and
        /// parameters on first access.
        /// </summary>
        public virtual AlarmeEvento AlarmesEventos { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> VeiculosAlarmesInfDin { get; set; }
        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
    }
}
