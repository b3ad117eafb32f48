using System;
using Contexto.RD.Tipos;
using Dominio.EditorRD.Enumeradores;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Linha do grid principal do editor de RDs.
    /// </summary>
    public class RDItemGrid
    {
        public int Codigo { get; set; }

        public int CodigoEmpresa { get; set; }

        public int CodigoVeiculo { get; set; }

        public string IdentificadorVeiculo { get; set; }

        public string PlacaVeiculo { get; set; }

        public int CodigoSetor { get; set; }

        public string DescricaoSetor { get; set; }

        /// <summary>
        /// Nullable, so a grid row can exist without a setor realizado.
        /// </summary>
        public int? CodigoSetorRealizado { get; set; }

        public string NomeRegional { get; set; }

        public int CodigoAgenda { get; set; }

        public string Agenda { get; set; }

        public string Controle { get; set; }

        public DateTime DataHora { get; set; }

        public DateTime DataHoraInicio { get; set; }

        public DateTime DataHoraFim { get; set; }

        public DateTime DataHoraModificado { get; set; }

        public string MatriculaMotorista { get; set; }

        public string NomeMotorista { get; set; }

        /// <summary>
        /// Approval is the TiposLogicos enum, while Reprovado and Status are plain strings.
        /// </summary>
        public TiposLogicos Homologada { get; set; }

        public string Reprovado { get; set; }

        public string Status { get; set; }

        public string Origem { get; set; }

        /// <summary>
        /// The origin is carried twice: Origem as text and TipoOrigem as the enum.
        /// </summary>
        public TipoOrigem TipoOrigem { get; set; }
    }
}
