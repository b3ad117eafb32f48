/*
 * One row of an RD listing: vehicle, sector, schedule, company, driver, start and end times and
 * review state, with Periodo filled in separately.
 */
using System;

namespace Dominio.EditorRD.ObjetoValor
{
    public class RdItemProc
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public DateTime DataHora { get; set; }

        public int CodigoSetor { get; set; }

        public string DescricaoSetor { get; set; }

        public string DescOrigem { get; set; }

        /// <summary>
        /// Homologado is an int here, while the command classes use bool or TiposLogicos.
        /// </summary>
        public int Homologado { get; set; }

        /// <summary>
        /// Only this code is nullable; the other integer codes read as 0 when unset.
        /// </summary>
        public int? CodigoSetorRealizado { get; set; }

        public string Agenda { get; set; }

        public int CodigoAgenda { get; set; }

        public int CodigoEmpresa { get; set; }

        public string Regional { get; set; }

        public string IdentificadorVeiculo { get; set; }

        public string PlacaVeiculo { get; set; }

        public string Controle { get; set; }

        /// <summary>
        /// Unlike in RDSetorManual, start and end are non-nullable, so an unset value shows as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraFim { get; set; }

        public DateTime DataHoraInicio { get; set; }

        public DateTime DataModificado { get; set; }

        public string MatriculaMotorista { get; set; }

        public string NomeMotorista { get; set; }

        public string Status { get; set; }

        public string Reprovado { get; set; }

        /// <summary>
        /// Origin is a raw int here, whereas RDHomolog and SelectItemCorte use TipoOrigem.
        /// </summary>
        public int Origem { get; set; }

        /// <summary>
        /// Descrição do período (turno) do setor, preenchida depois da procedure.
        /// </summary>
        public string Periodo { get; set; }
    }
}
