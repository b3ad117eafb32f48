/*
 * Flat query row for a blocked-road report joined with one photo, carrying CodigoFoto and
 * Identificador for that photo plus pacman, type and fulfilled pacman text; DataHora is a DateTime
 * here, unlike the text in ViaObstruida.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class ViaObstruidaDapper
    {
        public int Codigo { get; set; }
        public string Icone { get; set; }
        public string Rota { get; set; }
        public string Trecho { get; set; }
        public string Veiculo { get; set; }
        public DateTime DataHora { get; set; }
        public string Descricao { get; set; }
        public int CodigoFoto { get; set; }
        public string Identificador { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public string Pacman { get; set; }
        public string Tipo { get; set; }
        public string PacmanCumprido { get; set; }
    }
}
