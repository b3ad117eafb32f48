/*
 * Holds a vehicle's last reported position and readings as a serializable record. The tracking row
 * creates one empty, so its nullable fields start as null and its int fields as zero.
 */
using System;
using System.Linq;

namespace Contexto.Veiculos.Entidades
{
	[Serializable]
	public class VeiculoUltimaPosicao 
	{
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public int? Velocidade { get; set; }
        public int? SinalCelular { get; set; }
        public int? SinalGps { get; set; }
        public DateTime? DataHoraInsercao { get; set; }
        public string Parado { get; set; }
        /// <summary>
        /// Unlike the readings around it, Direcao is not nullable, so an unset value reads as 0.
        /// </summary>
        public int Direcao { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }

		public int? Hodometro1 { get; set; }
		public int? Hodometro2 { get; set; }
		public int? Horimetro { get; set; }
		public string Tipo { get; set; }
    }
}
