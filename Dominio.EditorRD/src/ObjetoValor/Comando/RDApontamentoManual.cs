using System;

namespace Dominio.EditorRD.ObjetoValor.Comando
{
    /// <summary>
    /// Um apontamento de uma RD manual enviado pela tela de edição para ser gravado.
    /// </summary>
    public class RDApontamentoManual
    {
        /// <summary>
        /// Every value here is nullable except CodigoMacroArvore and Agrupamento, so a field left
        /// empty on the screen arrives as null.
        /// </summary>
        public DateTime? DataHoraApontamento { get; set; }

        public int? CodigoMacroFuncao { get; set; }

        public string NomeMacroFuncao { get; set; }

        public string PosicaoMacroFuncao { get; set; }

        public int CodigoMacroArvore { get; set; }

        public int? CodigoMacroArvorePai { get; set; }

        public string MacroDescricaoCampo { get; set; }

        public string MacroPosicaoCampo { get; set; }

        public int? MacroStatusCampo { get; set; }

        public string Valor { get; set; }

        public int? CodigoValorValido { get; set; }

        public string ValorValidoDescricao { get; set; }

        public string ValorValidoPosicaoCampo { get; set; }

        public int? ValorValidoStatus { get; set; }

        public int Agrupamento { get; set; }

        /// <summary>
        /// Hodometro is a single double here, while the stored apontamento keeps Hodometro1 and
        /// Hodometro2.
        /// </summary>
        public double? Hodometro { get; set; }

        public int? Horimetro { get; set; }

        public int? Consumo { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public string KeyBalanca { get; set; }
    }
}
