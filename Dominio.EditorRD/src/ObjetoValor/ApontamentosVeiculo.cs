using System;
using System.Globalization;
using InfraEstrutura;
using InfraEstrutura.Json;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Um apontamento de uma RD: o campo da macro árvore, o valor apontado e a posição, o
    /// hodômetro e o horímetro do veículo no momento. PassarReferencia e PassarReferenciaProximo
    /// preenchem as diferenças para o apontamento vizinho.
    /// </summary>
    public class ApontamentosVeiculo : IComReferencia
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public DateTime? DataHora { get; set; }

        /// <summary>
        /// Posição da função na macro árvore.
        /// </summary>
        public string IdFuncao { get; set; }

        public int CodigoMacro { get; set; }

        public int? CodigoMacroArvore { get; set; }

        public string DescricaoMacroArvore { get; set; }

        public string PosicaoMacroArvore { get; set; }

        public int? StatusMacroArvore { get; set; }

        public string ValorString { get; set; }

        public int? ValorInteiro { get; set; }

        public float? ValorFloat { get; set; }

        public int? CodigoMacroValido { get; set; }

        public string DescricaoValorValido { get; set; }

        public string PosicaoValorValido { get; set; }

        public int? StatusValorValido { get; set; }

        public string ValorValorValido { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public int? Horimetro { get; set; }

        public int? Hodometro1 { get; set; }

        public int? Hodometro2 { get; set; }

        public int? Consumo { get; set; }

        public string KeyBalanca { get; set; }

        public string Motorista { get; set; }

        public string DiferencaTempo { get; set; }

        public double DiferencaHodometro { get; set; }

        /// <summary>
        /// Valor apontado como texto: o texto, senão o inteiro, senão o decimal.
        /// </summary>
        public string ValorFormatado
        {
            get
            {
                if (!string.IsNullOrEmpty(ValorString))
                    return ValorString.TrimEnd('\0');
                if (ValorInteiro.HasValue)
                    return ValorInteiro.Value.ToString(CultureInfo.InvariantCulture);
                return ValorFloat.HasValue ? ValorFloat.Value.ToString(CultureInfo.InvariantCulture) : null;
            }
        }

        /// <summary>
        /// Hodômetro em km: Hodometro1 é a parte inteira e Hodometro2 os metros que sobram, por
        /// exemplo 152 e 7 dão 152,007. Uma parte ausente conta como zero.
        /// </summary>
        public double? HodometroFormatado
        {
            get { return Hodometro1.GetValueOrDefault() + Hodometro2.GetValueOrDefault() / 1000d; }
        }

        public void PassarReferencia(IComReferencia anterior)
        {
            var apontamentoAnterior = (ApontamentosVeiculo)anterior;

            if (DataHora.HasValue && apontamentoAnterior.DataHora.HasValue && DataHora.Value >= apontamentoAnterior.DataHora.Value)
                DiferencaTempo = (DataHora.Value - apontamentoAnterior.DataHora.Value).ToHorasMinutosSegundos();

            DiferencaHodometro = Math.Round(HodometroFormatado.Value - apontamentoAnterior.HodometroFormatado.Value, 3);
        }

        public void PassarReferenciaProximo(IComReferencia proximo)
        {
            var proximoApontamento = (ApontamentosVeiculo)proximo;

            if (DataHora.HasValue && proximoApontamento.DataHora.HasValue)
            {
                // Um próximo apontamento anterior a este recebe "-", pois não há tempo negativo.
                if (proximoApontamento.DataHora.Value >= DataHora.Value)
                    DiferencaTempo = (proximoApontamento.DataHora.Value - DataHora.Value).ToHorasMinutosSegundos();
                else
                    DiferencaTempo = "-";
            }

            DiferencaHodometro = Math.Round(proximoApontamento.HodometroFormatado.Value - HodometroFormatado.Value, 3);
        }
    }
}
