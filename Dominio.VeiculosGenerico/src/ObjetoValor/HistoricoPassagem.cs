/*
 * Holds one recorded position of a vehicle during a passage, with vehicle identification, local
 * and GMT timestamps, integer coordinates, speed and a stopped flag, and turns the coordinates
 * into a Posicao.
 */
using System;
using Dominio.VeiculosGenerico;
using Area.Comum.Util;
using Area.Comum;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Classe que representa o Objeto de Valor HistoricoPassagem
    /// </summary>
    public class HistoricoPassagem
    {
        public string Apontamento { get; set; }

        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public DateTime? DataHora { get; set; }

        public string Descricao { get; set; }

        public string Identificador { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public string Placa { get; set; }

        public int TipoVeiculo { get; set; }

        public int? Velocidade { get; set; }

        public bool Parado { get; set; }

        public DateTime? DataHoraGMT { get; set; }

        public Posicao Posicao()
        {
            // Stored integers are divided by one million, latitude first: -23550000 becomes
            // -23.55, and a missing value becomes 0.
            return new Posicao(Latitude.HasValue? Latitude.Value/1e6 :0, Longitude.HasValue? Longitude.Value/ 1e6 : 0);
        }
    }
}
