using System;

namespace Dominio.Setores.ObjetoValor
{
    /// <summary>
    /// One vehicle's stretch on a sector for reprocessing, bounded by its start and end pointings.
    /// </summary>
    public class VeiculosColetaReprocessamento
    {
        /// <summary>
        /// VEICULO.CODIGO
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// SETORES_REALIZADO.CODIGO
        /// </summary>
        public int? CodigoSetorRealizado { get; set; }

        /// <summary>
        /// SETORES.CODIGO
        /// </summary>
        public int? CodigoSetor { get; set; }

        /// <summary>
        /// APONTAMENTOS.CODIGO
        /// </summary>
        public int? CodigoApontamentoInicio { get; set; }

        /// <summary>
        /// APONTAMENTOS.CODIGO
        /// </summary>
        public int? CodigoApontamentoFim { get; set; }

        /// <summary>
        /// VEICULOS_SETORES.MATRICULA
        /// </summary>
        public string Matricula { get; set; }

        /// <summary>
        /// DATA DE INICIO DO SETOR
        /// </summary>
        public DateTime DataHoraInicio { get; set; }

        /// <summary>
        /// DATA DE FIM DO SETOR
        /// </summary>
        public DateTime DataHoraFim { get; set; }
    }
}
