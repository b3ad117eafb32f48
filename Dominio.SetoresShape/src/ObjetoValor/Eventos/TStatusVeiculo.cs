/*
 * Carries a vehicle's device, connection, ignition and driver details; everything except the two
 * codes is text.
 */
namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public class TStatusVeiculo
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoAVL { get; set; }
        public string Conectado { get; set; }
        public string Ignicao { get; set; }
        public string Motorista { get; set; }
        public string NumeroSerie { get; set; }
        public string Tecnologia { get; set; }

        /// <summary>
        /// Both getters return the plain Ignicao and Conectado values, so these mirror those
        /// properties.
        /// </summary>
        public string StatusIgnicao { get { return this.Ignicao; } set { string valor = value; } }
        public string StatusConectado { get { return this.Conectado; } set { var valor = value; } }
    }
}
