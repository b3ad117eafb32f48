/*
 * Display form of a blocked-road report: route, stretch, vehicle, date and time as text,
 * description, integer coordinates and its photos, unlike ViaObstruidaDapper which holds one photo
 * per row.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class ViaObstruida
    {
        public int Codigo { get; set; }
        public string Icone { get; set; }
        public string Rota { get; set; }
        public string Trecho { get; set; }
        public string Veiculo { get; set; }
        public string DataHora { get; set; }
        public string Descricao { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public List<ViaObstruidaFoto> Fotos { get; set; }
    }
}
