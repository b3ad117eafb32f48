/*
 * Holds one alarm for a vehicle, with its time, position, speed, driver, status and codes. It
 * derives two read-only values: the alarm time as text, and whether IdentificadorDE appears in a
 * rule list read from application configuration.
 */
using System;
using System.Linq;

namespace Dominio.Setores.ObjetoValor
{
    public class AlarmeSetor
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public string IdentificadorVeiculo { get; set; }

        public string Placa { get; set; }

        public string Descricao { get; set; }

        public string Observacao { get; set; }

        public DateTime? DataHora { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public int? Velocidade { get; set; }

        public string Motorista { get; set; }

        public string DescricaoUsuario { get; set; }

        public string Status { get; set; }

        public string IdentificadorDE { get; set; }

        public bool Selecionado { get; set; }

        public int? CodigoInconformidadePacman { get; set; }

        public int CodigoDispositivoEvento { get; set; }

        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Returns null, not an empty string, when DataHora is unset. The '/' and ':' in the
        /// pattern take the current culture's date and time separators.
        /// </summary>
        public string DataHoraFormatado
        {
            get
            {
                if (DataHora.HasValue)
                    return string.Format("{0:dd/MM/yyyy HH:mm:ss}", DataHora.Value);

                return null;
            }
        }

        public int? CodigoSetorCumprimento { get; set; } 

        public string InformacoesAdicionais { get; set; }

        /// <summary>
        /// Reads the RegrasOrigemPacman app setting on every access and splits it on ';'. With
        /// "10;25", an IdentificadorDE of "25" gives true, while "7" or "abc" gives false. An empty
        /// or missing setting gives false, and a setting entry that is not an integer makes
        /// int.Parse throw.
        /// </summary>
        public bool AlarmePacman
        {
            get
            {
                var alarmesOriundosPacman = System.Configuration.ConfigurationManager.AppSettings.Get("RegrasOrigemPacman");

                bool alarmePacman = false;
                if (!string.IsNullOrEmpty(alarmesOriundosPacman))
                {
                    var regrasAlarmePacman = alarmesOriundosPacman.Split(';');

                    int outId;
                    if (int.TryParse(IdentificadorDE, out outId))
                        alarmePacman = regrasAlarmePacman.Select(v => int.Parse(v)).Contains(outId);
                }

                return alarmePacman;
            }
        }
    }
}
