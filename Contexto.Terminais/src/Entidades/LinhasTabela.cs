/*
 * Schedule-table row for a line on one run. It holds the line, table and journey identifiers,
 * planned and realized trip counts, and the dates for activation, start, and planned or realized
 * end, along with string status flags.
 */
using System;

namespace Contexto.Terminais.Entidades
{
    
    public class LinhasTabela
    {
        public int Codigo { get; set; }

        public int CodigoLinha { get; set; }

        public string IdentificadorLinha { get; set; }

        public string DescricaoLinha { get; set; }

        public string IdentificadorTabela { get; set; }

        public string IdentificadorJornada { get; set; }

        /// <summary>
        /// Nullable, so a row may have no planned or realized count yet, and readers must handle
        /// null.
        /// </summary>
        public double? ViagensPrevistas { get; set; }

        public double? ViagensRealizadas { get; set; }

        public DateTime? DataExecucao { get; set; }

        public DateTime DataInsercao { get; set; }

        public DateTime? Ativacao { get; set; }

        public DateTime? DataHoraFimRealizado { get; set; }

        public float? Viagens { get; set; }

        public string TipoVeiculo { get; set; }

        public DateTime? DataHoraInicio { get; set; }

        /// <summary>
        /// These status flags are strings rather than TiposLogicos, so their values follow the
        /// stored text.
        /// </summary>
        public string Carregado { get; set; }

        public string StatusRemocao { get; set; }

        public string Atualizado { get; set; }

        /// <summary>
        /// Navigation to a single Linha object despite the plural name.
        /// </summary>
        public Linha Linhas { get; set; }

        public string Valido { get; set; }

        public string Cancelado { get; set; }

        public int? CodigoOperacao { get; set; }

        public int? StatusIntegracao { get; set; }

        public DateTime? DataHoraFimPrevisto { get; set; }

        public int? TipoFimRealizado { get; set; }
    }
}
