/*
 * Holds one repository record for a vehicle and a Sessao string, with an optional timestamp and
 * its field values in TabelaRepositorioCampo.
 */
using System;
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaRepositorio
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public string Sessao { get; set; }

        public DateTime? DataHora { get; set; }

        public virtual ICollection<TabelaRepositorioCampo> TabelaRepositorioCampo { get; set; }
    }
}
