using System;

namespace Contexto.Operacao.Entidades
{
    /// <summary>
    /// Correções realizadas no processamento de linha terminal
    /// </summary>
    public partial class CorrecaoLinhaTerminal
    {
        /// <summary>
        /// Código da correção de linha terminal
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do identificador de alarme associado a correção de linha terminal
        /// </summary>
        public int CodigoVeiculoAlarme { get; set; }

        /// <summary>
        /// Código do identificador de tabela de linha sendo realizada a correção de linha terminal
        /// </summary>
        public int CodigoLinhasTabelas { get; set; }

        /// <summary>
        /// Hora efetiva realizada da chegada
        /// </summary>
        public System.DateTime? HoraRealizadaChegada { get; set; }

        /// <summary>
        /// Hora efetiva realizada da saida
        /// </summary>
        public System.DateTime? HoraRealizadaSaida { get; set; }

        /// <summary>
        /// Campo que indica se a chegada do terminal foi anulada
        /// </summary>
        public string ChegadaAnulada { get; set; }

        /// <summary>
        /// Campo que indica se a saida do terminal foi anulada
        /// </summary>
        public string SaidaAnulada { get; set; }

        /// <summary>
        /// Campo que indica se a chegada do terminal foi suprimida
        /// </summary>
        public string ChegadaSuprimida { get; set; }

        /// <summary>
        /// Campo que indica se a saida do terminal foi suprimida
        /// </summary>
        public string SaidaSuprimida { get; set; }

        /// <summary>
        /// Campo que indica se a chegada do terminal foi na quebra do planejamento
        /// </summary>
        public string ChegadaQuebraPlanejamento { get; set; }

        /// <summary>
        /// Campo que indica se a saida do terminal foi na quebra do planejamento
        /// </summary>
        public string SaidaQuebraPlanejamento { get; set; }

        /// <summary>
        /// Combustível consumido no terminal
        /// </summary>
        public int? Consumo { get; set; }

        /// <summary>
        /// Combustível gasto durante o trajeto daquele terminal
        /// </summary>
        public int? ConsumoAbsoluto { get; set; }

        /// <summary>
        /// Hodômetro do ônibus durante a passagem pelo terminal
        /// </summary>
        public int? Hodometro { get; set; }

        /// <summary>
        /// Valor decimal de hodômetro do ônibus
        /// </summary>
        public int? Hodometro_Sobra { get; set; }

        /// <summary>
        /// Hodômetro do onibus durante a saída do terminal
        /// </summary>
        public int? Hodometro_Saida { get; set; }

        /// <summary>
        /// Valor decimal de hodômetro do ônibus durante a saída do terminal
        /// </summary>
        public int? Hodometro_Saida_Sobra { get; set; }
    }
}
