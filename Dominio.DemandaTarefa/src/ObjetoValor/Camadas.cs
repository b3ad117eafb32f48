/*
 * Holds the map layer lists for macro sectors, regions, sectors and neighborhoods, plus vehicles
 * stored as plain objects with no fixed type.
 */
using AutoMapper;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using System.Collections.Generic;
using System.Dynamic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class Camadas
    {
        public List<MacroSetor> ListaMacroSetores { get; set; }
        public List<Regiao> ListaRegioes { get; set; }
        public List<Setor> ListaSetores { get; set; }
        public List<Bairro> ListaBairros { get; set; }
        public List<object> ListaVeiculos { get; set; }
    }
}
