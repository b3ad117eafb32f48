/*
 * Vehicle record holding identity fields (identifier, plate, chassis, registration), make, model
 * and year. It links to type, plan, owner, company and group through nullable codes, and carries
 * fuel and speed figures plus many string flags.
 */
using System;

namespace Contexto.Terminais.Entidades
{
    public class Veiculos
    {
        public int Codigo { get; set; }

        public string Identificador { get; set; }

        public string Descricao { get; set; }

        public string Placa { get; set; }

        public string Chassi { get; set; }

        /// <summary>
        /// Nullable codes, so a vehicle may have no type, plan, owner or company set, and readers
        /// must check for a value.
        /// </summary>
        public int? CodigoTipo { get; set; }

        public int? CodigoPlanoAtual { get; set; }

        /// <summary>
        /// Flags such as Apagado, Cadeirante and Manutencao are strings, not bool or TiposLogicos,
        /// so compare them against the stored text.
        /// </summary>
        public string Apagado { get; set; }

        public int? CodigoProprietario { get; set; }

        public int? CodigoEmpresa { get; set; }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        /// <summary>
        /// AnoFabricacao is text, not a number.
        /// </summary>
        public string AnoFabricacao { get; set; }

        public string Cor { get; set; }

        public string Observacao { get; set; }

        public int? Categoria { get; set; }

        public float? ConsumoMedio { get; set; }

        public float? VelocidadeMedia { get; set; }

        public float? CapacidadeTanque { get; set; }

        public string TipoCombustivel { get; set; }

        public string LigarEstatistico { get; set; }

        public string FirmwareVersaoNova { get; set; }

        public string CGVisivel { get; set; }

        public string Matricula { get; set; }

        public int? CodigoGrupoCG { get; set; }

        public DateTime? UltimaAtualizacao { get; set; }

        public string Macro2 { get; set; }

        public string ChaveEstrangeira { get; set; }

        public string Cadeirante { get; set; }

        public string BusEnviaComandoPleds { get; set; }

        public string UtilizaOperacaoTemporeal { get; set; }

        public string Minerado { get; set; }

        public string Manutencao { get; set; }

        /// <summary>
        /// Nullable count of pending alarms.
        /// </summary>
        public int? QtdAlarmesPendentes { get; set; }
    }
}
