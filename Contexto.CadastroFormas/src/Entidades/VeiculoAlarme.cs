/*
 * Represents one vehicle alarm record with its location, timing, service-order and justification
 * codes, plus navigation properties to its company, line, vehicle, dynamic information and
 * parameters. The odometer is stored as two integers: Hodometro1 holds the whole part and
 * Hodometro2 holds three fractional digits. The unmapped Hodometro property converts between these
 * parts and a double in both directions. Clone returns a shallow copy of the record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class VeiculoAlarme : ICloneable
    {
        #region [ Propriedades ]
        public virtual Empresa Empresa { get; set; }
        public virtual Entidades.LinhaTabela LinhasTabelas { get; set; }
        public virtual Entidades.Veiculo VeiculoPrincipal { get; set; }
        public virtual ICollection<Entidades.VeiculoAlarmeInfDin> VeiculosAlarmesInfDin { get; set; }
        public virtual ICollection<Entidades.VeiculoAlarmeParametro> Parametros { get; set; }
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoAVL { get; set; }
        public int CodigoDispositivo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CodigoUsuario { get; set; }
        public DateTime? DataHoraAlarme { get; set; }
        public DateTime? DataHoraTermino { get; set; }
        public string Observacao { get; set; }
        public string Status { get; set; }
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
        public DateTime DataHoraInsercao { get; set; }
        public int? CodigoLinha { get; set; }
        public int? CodigoRegistroTerminal { get; set; }
        public int? CodigoAlarmesJustificativas { get; set; }
        public int? CodigoAlarmePai { get; set; }
        public string Motorista { get; set; }
        /// <summary>
        /// Only Hodometro1 and Hodometro2 are persisted, and reading or writing Hodometro works
        /// entirely through them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double? Hodometro
        {
            get
            {
                try
                {
                    // The reading is absent only when both parts are null. If just one part is
                    // null it counts as 0, so Hodometro1 = 12 with a null Hodometro2 reads as
                    // 12.000.
                    if (Hodometro1 == null && Hodometro2 == null)
                    {
                        return null;
                    }

                    // Rebuilds the reading as "<Hodometro1>.<Hodometro2>" and parses it with the
                    // invariant culture, so the result does not depend on the current culture.
                    // Example: 1234 and 5 give "1234.005", which is 1234.005. Hodometro2 is cut
                    // to its first three digits, so 1234 becomes 123.
                    return Convert.ToDouble((Hodometro1 != null ? Hodometro1.Value : 0) + "." + (Hodometro2 != null ? Hodometro2.Value : 0).ToString().PadLeft(3, '0').Substring(0, 3), CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Any text the conversion rejects returns null instead of throwing an
                    // exception.
                    return null;
                }
            }
            set
            {
                try
                {
                    // Clearing both parts makes the getter read null back.
                    if (value == null)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                    }
                    else
                    {
                        // Uses invariant formatting, so any fraction follows a period.
                        string hodometroStr = value.Value.ToString(CultureInfo.InvariantCulture);

                        // The integer part is the text before the period, or the whole text when
                        // there is no fraction.
                        Hodometro1 = Convert.ToInt32(hodometroStr.Contains(".") ? hodometroStr.Substring(0, hodometroStr.IndexOf('.')) : hodometroStr);
                        // The fraction is right-padded and cut to three digits. Example: 1234.5
                        // prints as "1234.5", giving Hodometro1 = 1234 and Hodometro2 = 500, which
                        // the getter reads back as 1234.500.
                        Hodometro2 = Convert.ToInt32(hodometroStr.Contains(".") ? hodometroStr.Substring(hodometroStr.IndexOf('.') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    // Values whose integer part Convert.ToInt32 cannot read end up here and clear
                    // both parts, so the reading becomes null. Examples are values past int range
                    // or values printed in exponent form, such as 1E+20.
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }
        /// <summary>
        /// Holds the whole part of the odometer, while Hodometro2 holds three fractional digits.
        /// Example: 1234.5 is stored as 1234 and 500.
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
        public int CodigoOperacao { get; set; }
        public string IdentificadorDispositivoEvento { get; set; }

        #endregion
        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares the same Empresa, Veiculo,
        /// collection and other reference instances as the original, so changing a shared
        /// collection affects both objects.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }        
        /// <summary>
        /// AlarmesEventos and TerminalOcorrencia are not virtual, unlike the navigation properties
        /// declared above. Clone copies them by reference.
        /// </summary>
        public AlarmeEvento AlarmesEventos { get; set; }       
        public LinhaTerminal TerminalOcorrencia { get; set; }     
    }
}
