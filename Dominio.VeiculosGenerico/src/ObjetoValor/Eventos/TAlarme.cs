/*
 * Flat transfer object for one vehicle alarm, holding identifiers, location, driver, priority,
 * display settings and notification flags, with no logic of its own.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TAlarme
    {
        public int Codigo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoAVL { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Cor { get; set; }
        public DateTime DataHora { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        /// <summary>
        /// Coordinates are kept as integers, as in TPontoPeriodico, and nothing here scales them.
        /// </summary>
        public int Latitude { get; set; }
        public string Logradouro { get; set; }
        public int Longitude { get; set; }
        public string Motorista { get; set; }
        public int Nivel { get; set; }
        public int Plano { get; set; }
        public int Prioridade { get; set; }
        public bool Alerta { get; set; }
        public bool Ringar { get; set; }
        public string Script { get; set; }
        public int SinalGPS { get; set; }
        public string Veiculo { get; set; }
        /// <summary>
        /// Velocidade is text here, while TPontoPeriodico and TAvisoNovosAlarmes hold it as an int.
        /// </summary>
        public string Velocidade { get; set; }
        /// <summary>
        /// These three notify flags are booleans, whereas TAvisoNovosAlarmes carries its notify
        /// fields as strings.
        /// </summary>
        public bool NotificarRastGeral { get; set; }
        public bool NotificarRastSetores { get; set; }
        public bool NotificarRastAlarmes { get; set; }
        public int CodigoSetorCumprimento { get; set; }
        public int TipoAtraso { get; set; }
    }
}
