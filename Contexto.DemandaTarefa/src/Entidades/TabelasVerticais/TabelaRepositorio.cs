/*
 * Row of TABELAS_REPOSITORIO. It links a CodigoVeiculo to an optional DataHora and to a Sessao
 * string of at most 64 characters.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public string Sessao { get; set; }
    }
}
