/*
 * Flat row for one manual sector entry, carrying its own codes, value and times together with
 * description, position, flag and status fields of the macro tree node, the valid value and the
 * macro function, plus the vehicle's odometer readings.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorManualApontamentoDto
    {
        public int Codigo { get; set; }
        public int CodigoSetorManual { get; set; }
        public int CodigoMacroArvore { get; set; }
        public int? CodigoMacroFuncao { get; set; }
        public Contexto.Setores.Tipos.TiposValores TipoValor { get; set; }
        public int? CodigoValorValido { get; set; }
        public string Valor { get; set; }
        /// <summary>
        /// DataHoraApontamento is a required DateTime, while DataExecucao may be null.
        /// </summary>
        public DateTime DataHoraApontamento { get; set; }
        public DateTime? DataExecucao { get; set; }
        public int? Horimetro { get; set; }
        public Contexto.Setores.Tipos.TiposLogicos Apagado { get; set; }
        public string MacroDescricaoCampo { get; set; }
        public string MacroPosicaoCampo { get; set; }
        public string TipoFlagCampo { get; set; }
        /// <summary>
        /// MacroStatusCampo is required, while the matching ValorValido status is nullable.
        /// </summary>
        public int MacroStatusCampo { get; set; }
        public string ValorValidoDescricao { get; set; }
        public string ValorValidoPosicaoCampo { get; set; }
        public int? ValorValidoStatus { get; set; }
        public string ValorValidoTipoFlag { get; set; }
        public string NomeMacroFuncao { get; set; }
        public string PosicaoMacroFuncao { get; set; }
        /// <summary>
        /// VeiculoHodometro and its accumulated pulse count are non-nullable ints, unlike the
        /// nullable Hodometro1 and Hodometro2 below.
        /// </summary>
        public int VeiculoHodometro { get; set; }
        public int VeiculoHodometroPulsoAcumulado { get; set; }
        public int VersaoRecuperacao { get; set; }
        public int? CodigoMacroArvorePai { get; set; }
        public int Agrupamento { get; set; }
        public int? CodigoMacro { get; set; }
        public int? CodigoTabelaRepositorio { get; set; }
        /// <summary>
        /// Hodometro1 and Hodometro2 have the same names and types as on VeiculoAtualizado, whose
        /// Hodometro property joins them into one decimal value.
        /// </summary>
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }
    }
}
