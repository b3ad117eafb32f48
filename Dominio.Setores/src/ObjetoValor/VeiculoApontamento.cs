/*
 * Row linking a vehicle to a realized sector and a sector, with the sector name, control text,
 * entry date and a position index.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class VeiculoApontamento
    {
        public int? CodigoVeiculo { get; set; }

        /// <summary>
        /// CodigoSetorRealzado is required, while the vehicle and sector codes are nullable.
        /// </summary>
        public int CodigoSetorRealzado { get; set; }

        public int? CodigoSetor { get; set; }

        public int CarregarCodigosApontamento { get; set; }

        public string Setor { get; set; }

        public string Controle { get; set; }

        public DateTime? DataApontamento { get; set; }

        public int? Posicaovetor { get; set; }
    }
}
