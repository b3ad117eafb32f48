using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using Contexto.Setores.Tipos;

namespace Contexto.Setores.Entidades
{
    #region SetorManual
    /// <summary>
    /// One field value typed into a manual entry, with the macro data captured at entry time.
    /// </summary>
    public class SetorManualApontamento
    {
        #region Properties

        /// <summary>
        /// Entity key.
        /// </summary>
        public  int Codigo { get; set; }
        /// <summary>
        ///     Código do setor manual
        /// </summary>
        public int CodigoSetorManual { get; set; }

        /// <summary>
        ///     Código da arvore macro
        /// </summary>
        public int CodigoMacroArvore { get; set; }

        /// <summary>
        ///     Código da função da arvore macro
        /// </summary>
        public int? CodigoMacroFuncao { get; set; }

        /// <summary>
        ///     Tipo do valor (Apontamento ou Percentual)
        /// </summary>
        public TiposValores TipoValor { get; set; }

        /// <summary>
        ///     Código do valor válido selecionado
        /// </summary>
        public int? CodigoValorValido { get; set; }

        /// <summary>
        ///     Valor
        /// </summary>
        public string Valor { get; set; }

        /// <summary>
        ///     Data/Hora do apontamento
        /// </summary>
        public DateTime DataHoraApontamento { get; set; }

        /// <summary>
        ///     Data de execução do apontamento
        /// </summary>
        public DateTime? DataExecucao { get; set; }

        /// <summary>
        ///     Horímetro
        /// </summary>
        public int? Horimetro { get; set; }

        /// <summary>
        ///     Indica se o apontamento está apagado logicamente ou não
        /// </summary>
        public TiposLogicos Apagado { get; set; }

        /// <summary>
        ///     Descrição do campo de apontamento
        /// </summary>
        public string MacroDescricaoCampo { get; set; }

        /// <summary>
        ///     Posição do campo de apontamento
        /// </summary>
        public string MacroPosicaoCampo { get; set; }

        /// <summary>
        ///     Tipo da flag do campo de apontamento
        /// </summary>
        public string TipoFlagCampo { get; set; }

        /// <summary>
        ///     Status do campo de apontamento (Habilitado, Bloqueado, Oculto)
        /// </summary>
        public int MacroStatusCampo { get; set; }

        /// <summary>
        ///     Descrição do valor válido
        /// </summary>
        public string ValorValidoDescricao { get; set; }

        /// <summary>
        ///     Posição do valor válido
        /// </summary>
        public string ValorValidoPosicaoCampo { get; set; }

        /// <summary>
        ///     Status do valor válido (Habilitado, Bloqueado, Oculto)
        /// </summary>
        public int? ValorValidoStatus { get; set; }

        /// <summary>
        ///     Tipo da flag do valor válido
        /// </summary>
        public string ValorValidoTipoFlag { get; set; }

        /// <summary>
        ///     Nome da macro função
        /// </summary>
        public string NomeMacroFuncao { get; set; }

        /// <summary>
        ///     Posição da macro função
        /// </summary>
        public string PosicaoMacroFuncao { get; set; }

        /// <summary>
        ///     Hodômetro no momento do apontamento
        /// </summary>
        public int VeiculoHodometro { get; set; }

        /// <summary>
        ///     Hodômetro no momento do apontamento com base nos pulsos
        /// </summary>
        public int VeiculoHodometroPulsoAcumulado { get; set; }

        /// <summary>
        ///     Versão de recuperação
        /// </summary>
        public int VersaoRecuperacao { get; set; }

        /// <summary>
        ///     Código da macro árvore pai
        /// </summary>
        public int? CodigoMacroArvorePai { get; set; }

        /// <summary>
        ///     Agrupamento
        /// </summary>
        public int Agrupamento { get; set; }
        #endregion

        /// <summary>
        /// Hodômetro do rastreamento
        /// </summary>
        [NotMapped]
        public double? Hodometro
        {
            // Rebuilds the split odometer independent of the current culture. Example: 500 and 12 give
            // "500.012", which is 500.012.
            get
            {
                try
                {
                    // Null only when both parts are missing.
                    if (this.Hodometro1 == null && this.Hodometro2 == null)
                        return null;

                    return
                        Convert.ToDouble($"{this.Hodometro1.GetValueOrDefault().ToString()}.{this.Hodometro2.GetValueOrDefault().ToString().PadLeft(3, '0').Substring(0, 3)}", CultureInfo.InvariantCulture);
                }
                catch
                {
                    // A parse failure returns null instead of throwing.
                    return null;
                }
            }

            // The value is split at its decimal separator independent of culture; on failure the catch
            // clears both parts.
            set
            {
                try
                {
                    if (value == null)
                    {
                        this.Hodometro1 = null;
                        this.Hodometro2 = null;
                    }
                    else
                    {
                        var hodometro = value.Value.ToString(CultureInfo.InvariantCulture).Replace('.', ',');

                        this.Hodometro1 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(0, hodometro.IndexOf(',')) : hodometro);
                        // Fraction right-padded and cut to three digits, so 7.25 stores 7 and 250.
                        this.Hodometro2 = Convert.ToInt32(hodometro.Contains(",") ? hodometro.Substring(hodometro.IndexOf(',') + 1).PadRight(3, '0').Substring(0, 3) : 0.ToString());
                    }
                }
                catch
                {
                    // Keeps the two parts consistent on failure.
                    this.Hodometro1 = null;
                    this.Hodometro2 = null;
                }
            }
        }

        /// <summary>
        /// Hodômetro do rastreamento - Parte 1
        /// </summary>
        public int? Hodometro1 { get; set; }

        /// <summary>
        /// Hodômetro do rastreamento - Parte 2
        /// </summary>
        public int? Hodometro2 { get; set; }

        #region Navegacao

        /// <summary>
        ///     Setor manual relacionado
        /// </summary>
        public virtual SetorManual SetorManual { get; set; }

        /// <summary>
        /// Entry location as integer coordinates.
        /// </summary>
        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        #endregion
    }

    #endregion SetorManual
}
