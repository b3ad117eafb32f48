/*
 * A vehicle's code, identifier and plate, with an optional realized sector and sector, the sector
 * name and control text, plus its trips, each holding entries.
 */
using Contexto.Setores.Entidades;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class VeiculoViagemSetor
    {
        public int CodigoVeiculo { get; set; }
        public string Identificador { get; set; }
        public string Placa { get; set; }
        public int? CodigoSetorRealizado { get; set; }
        public int? CodigoSetor { get; set; }
        public string Setor { get; set; }
        public string Controle { get; set; }
        public List<VeiculoViagem> Viagens { get; set; }
    }
}
