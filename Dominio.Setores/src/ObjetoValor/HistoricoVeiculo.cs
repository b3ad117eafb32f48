/*
 * Pairs a vehicle code and a vehicle type code with a list of SetorColetaHistorico records.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class HistoricoVeiculo
    {
        public int CodigoVeiculo { get; set; }

        public int CodigoTipoVeiculo { get; set; }

        public List<SetorColetaHistorico> SetorColeta { get; set; }
    }
}
