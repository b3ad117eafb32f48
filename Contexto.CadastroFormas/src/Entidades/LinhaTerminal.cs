using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class LinhaTerminal
    {
        public int Codigo { get; set; }

        public DateTime ChegadaPrevista { get; set; }

        public DateTime? ChegadaRealizada { get; set; }

        public DateTime SaidaPrevista { get; set; }

        public DateTime? SaidaRealizada { get; set; }

        public string ExcluidoOperador { get; set; }

        public string DescricaoTerminal { get; set; }

        public string TerminalVigente { get; set; }

        public string IdentificadorTerminal { get; set; }

        public string IdentificadorProximoTerminal { get; set; }

        public int CodigoGrupoEntidade { get; set; }

        public string IdentificadorItinerario { get; set; }

        public string ChegadaAtrasada { get; set; }

        public string ChegadaAdiantada { get; set; }

        public string SaidaAtrasada { get; set; }

        public string SaidaAdiantada { get; set; }

        public string ChegadaAnulada { get; set; }

        public string SaidaAnulada { get; set; }

        public int? CodigoLinhaTabelaOrigem { get; set; }

        public string ChegadaVeiculo { get; set; }

        public string SaidaVeiculo { get; set; }

        public string ChegadaReprocesso { get; set; }

        public string SaidaReprocesso { get; set; }

        public string ChegadaSuprimida { get; set; }

        public string SaidaSuprimida { get; set; }

        public string ChegadaQuebraPlanejamento { get; set; }

        public string SaidaQuebraPlanejamento { get; set; }

        public string ChegadaAtrasoOperacao { get; set; }

        public string SaidaAtrasoOperacao { get; set; }

        public int CodigoLinhasTabelas { get; set; }

        public LinhaTabela LinhasTabelas { get; set; }

        /// <summary>
        /// This is a second reference to LinhaTabela, paired with the nullable
        /// CodigoLinhaTabelaOrigem, separate from LinhasTabelas.
        /// </summary>
        public LinhaTabela LinhaTabelaOrigem { get; set; }

        public int? CodigoOperacao { get; set; }

        public virtual Operacoes Operacao { get; set; }

        public virtual ICollection<LinhaTerminalForma> LinhasTerminaisFormas { get; set; }

        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }

        public int? CodigoLinha { get; set; }

        public string TerminalAvulso { get; set; }

        public string IdentificadorLinha { get; set; }

        public Linha Linha { get; set; }

        public string DescricaoLinha { get; set; }

        public float? VelocidadeMedia { get; set; }

        public int? Distancia { get; set; }

        /// <summary>
        /// NotMapped: this property is only a view over Hodometro1 and Hodometro2, which are the
        /// persisted columns.
        /// </summary>
        [NotMapped]
        public double? Hodometro
        {
            get
            {
                try
                {
                    if (Hodometro1 == null && Hodometro2 == null)
                        return null;

                    // The odometer is stored as two integers, the whole part in Hodometro1 and the
                    // first three decimal digits in Hodometro2. For example, 1234 and 56 give
                    // "1234.056", which is 1234.056.
                    string hodometroConcatenado = (Hodometro1 == null ? 0 : (int)Hodometro1).ToString(CultureInfo.InvariantCulture)
                            + "." + (Hodometro2 == null ? 0 : (int)Hodometro2).ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3);

                    // The parse uses the invariant culture, so the dot is always read as the
                    // decimal separator. Any parse failure falls to
                    // the catch, which returns null.
                    return Convert.ToDouble(hodometroConcatenado, CultureInfo.InvariantCulture);
                }
                catch
                {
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
                    }
                    else
                    {
                        // The split below looks for a comma. The value is formatted with the
                        // invariant culture and its dot replaced by a comma, so the split works
                        // under any current culture.
                        var s = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');

                        Hodometro1 = Convert.ToInt32(s.Contains(",") ? s.Substring(0, s.IndexOf(',')) : s);
                        // The fraction is right-padded to three digits, so ",5" becomes 500 and
                        // matches the getter's three-digit reading. If the fraction has more than
                        // three digits, only the first three are kept.
                        Hodometro2 = Convert.ToInt32(s.Contains(",") ? s.Substring(s.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    Hodometro1 = null;
                    Hodometro2 = null;
                }
            }
        }

        public int? Hodometro1 { get; set; }

        public int? Hodometro2 { get; set; }

        public int? Horimetro { get; set; }
    }
}
