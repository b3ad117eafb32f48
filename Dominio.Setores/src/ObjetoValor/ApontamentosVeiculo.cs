/*
 * Represents one vehicle record with its time, position, macro value, driver and odometer.
 * PassarReferencia and PassarReferenciaProximo take the previous or next record through
 * IComReferencia and fill in the time and odometer gap to it. The odometer is kept as two
 * integers, a whole part and three fractional digits. Hodometro converts between that pair and a
 * double through the fixed pt-BR culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.Json;

namespace Dominio.Setores.ObjetoValor
{
    public class ApontamentosVeiculo : IComReferencia
    {

        /// <summary>
        /// The fixed pt-BR culture makes ',' the decimal separator when Hodometro builds and splits
        /// its text, whatever the thread culture.
        /// </summary>
        private static System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("pt-BR");

        public DateTime? DataHora { get; set; }

        public DateTime? DataHoraInicio { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public int? ValorInteiro { get; set; }

        public float? ValorFloat { get; set; }

        public string ValorString { get; set; }

        public int? CodigoMacroValido { get; set; }

        public string DescricaoValorValido { get; set; }

        public string Descricao { get; set; }

        public int CodigoVeiculo { get; set; }

        public string DiferencaTempo { get; set; }

        public int? Hodometro1 { get; set; }

        public int? Hodometro2 { get; set; }

        public double DiferencaHodometro { get; set; }

        public int Codigo { get; set; }

        public int? CodigoMacroArvore { get; set; }

        public string Motorista { get; set; }

        /// <summary>
        /// Omits the year, unlike DataFormatado. All three display properties return an empty
        /// string when DataHora is null.
        /// </summary>
        public string DataHoraFormatado { get { return DataHora.HasValue ? DataHora.Value.ToString("dd/MM HH:mm:ss") : string.Empty; } }

        public string DataFormatado { get { return DataHora.HasValue ? DataHora.Value.ToString("dd/MM/yyyy") : string.Empty; } }

        public string HoraFormatado { get { return DataHora.HasValue ? DataHora.Value.ToString("HH:mm:ss") : string.Empty; } }

        public int CodigoMacro { get; set; }
        public bool Manual { get; set; }

        public string MatriculaMotorista { get; set; }

        /// <summary>
        /// Chooses DescricaoValorValido whenever CodigoMacroValido has a value, even if that
        /// description is null; otherwise it uses Descricao.
        /// </summary>
        public string DescricaoFormatada { get { return CodigoMacroValido.HasValue ? DescricaoValorValido : Descricao; } }

        public int CodigoEmpresa { get; set; }

        public string Setor { get; set; }

        public string ValorMotorista { get; set; }

        public int CodigoSetor { get; set; }


        /// <summary>
        /// anterior must be an ApontamentosVeiculo, or the cast throws. It writes the same
        /// DiferencaTempo and DiferencaHodometro as PassarReferenciaProximo, so whichever runs last
        /// sets them. A field keeps its value when either side lacks the needed value.
        /// </summary>
        public void PassarReferencia(IComReferencia anterior)
        {
            ApontamentosVeiculo apontamentoAnterior = (ApontamentosVeiculo)anterior;

            if (this.DataHora.HasValue && apontamentoAnterior.DataHora.HasValue)
            {
                // The hours count past a day, so a gap of 25 hours shows as "25:00:00". An
                // earlier previous entry gets "-", as in PassarReferenciaProximo.
                if (this.DataHora.Value - apontamentoAnterior.DataHora.Value >= TimeSpan.Zero)
                    DiferencaTempo = (this.DataHora.Value - apontamentoAnterior.DataHora.Value).ToHorasMinutosSegundos();
                else
                    DiferencaTempo = "-";
            }

            if (this.Hodometro.HasValue && apontamentoAnterior.Hodometro.HasValue)
            {
                // The F3 text round-trip rounds to three decimals and drops floating noise, so
                // 152.5 minus 150.123 gives 2.377. Format and parse both use the current culture,
                // so the two steps agree.
                DiferencaHodometro = double.Parse(string.Format("{0:F3}", this.Hodometro.Value - apontamentoAnterior.Hodometro.Value));
            }
        }

        public void PassarReferenciaProximo(IComReferencia proximo)
        {
            ApontamentosVeiculo proximoApontamento = (ApontamentosVeiculo)proximo;

            if (this.DataHora.HasValue && proximoApontamento.DataHora.HasValue)
            {
                // A next entry earlier than this one gets "-" instead, as there is no negative time.
                if (proximoApontamento.DataHora.Value - this.DataHora.Value >= TimeSpan.Zero)
                    DiferencaTempo = (proximoApontamento.DataHora.Value - this.DataHora.Value).ToHorasMinutosSegundos();
                else
                    DiferencaTempo = "-";
            }

            if (this.Hodometro.HasValue && proximoApontamento.Hodometro.HasValue)
            {
                DiferencaHodometro = double.Parse(string.Format("{0:F3}", proximoApontamento.Hodometro.Value - this.Hodometro.Value));
            }
        }

        /// <summary>
        /// Combines Hodometro1, the whole part, and Hodometro2, three fractional digits, into one
        /// double, and splits a double back into them on set.
        /// </summary>
        public double? Hodometro
        {
            get
            {
                try
                {
                    // Returns null only when both halves are null; a single null half counts as 0.
                    if (Hodometro1 == null && Hodometro2 == null)
                        return null;

                    // Hodometro1 152 with Hodometro2 5 becomes "152,005", which is 152.005. With
                    // 500 it becomes 152.5, and with 1234 only "123" is kept, giving 152.123.
                    var horimetro = Hodometro1.GetValueOrDefault() + "," + Hodometro2.GetValueOrDefault().ToString().PadLeft(3, '0').Substring(0, 3);
                    return Convert.ToDouble(horimetro, culture);
                }
                catch (Exception erro)
                {
                    // Any text that does not parse, such as "0-5" from a Hodometro2 of -5, is
                    // logged and read as null.
                    Logger.Error(erro);
                    return null;
                }
            }
            set
            {
                try
                {
                    if (value == null)
                    {
                        Hodometro1 = null;
                        Hodometro2 = null;
                        return;
                    }

                    var valorString = value.Value.ToString(culture);
                    // Splits the decimal on ',', which the fixed pt-BR culture writes whatever the
                    // server culture; 152.5 gives 152 and "5" padded to "500", and a longer
                    // fraction keeps only its first three digits.
                    Hodometro1 = Convert.ToInt32(valorString.Contains(",") ? valorString.Substring(0, valorString.IndexOf(',')) : valorString);
                    Hodometro2 = Convert.ToInt32(valorString.Contains(",") ? valorString.Substring(valorString.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                }
                catch
                {
                    // When the text does not split into two Int32 parts, both halves are left null
                    // instead of throwing. This happens when the value is written in exponent form
                    // or lies beyond Int32 range.
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }

        public int CodigoOperacao { get; internal set; }
    }
}
