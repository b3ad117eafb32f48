/*
 * Device event definition with an address, a position, a description and many string-valued flags.
 * It links to alarm events and to its parameters.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class DispositivosEventos
    {

        /// <summary>
        /// Only AlarmesEventos is created here, so adding to it on a new object works.
        /// DispositivosEventosParans stays null until it is set or loaded, and calling Add on it
        /// before then throws.
        /// </summary>
        public DispositivosEventos()
        {
            this.AlarmesEventos = new List<AlarmeEvento>();
        }

        public virtual ICollection<AlarmeEvento> AlarmesEventos { get; set; }
        public virtual ICollection<DispositivoEventoParam> DispositivosEventosParans { get; set; }

        public int Codigo { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public int Endereco { get; set; }
        public string Descricao { get; set; }
        public int Posicao { get; set; }
        public string DispararAlarme { get; set; }
        public string Apagado { get; set; }
        public string Inativo { get; set; }
        public string Identificador { get; set; }
        public string EventoConcatenado { get; set; }
        public string VisivelPlanoViagemEventos { get; set; }
        public string VisivelPlanoViagemPC { get; set; }
        public string VisivelPlanoViagemRTS { get; set; }
        public string VisivelPlanoViagemCES { get; set; }
        public string InstanciaExecucao { get; set; }
        public string TipoEvento { get; set; }
        public string MostrarVelocidadeAlarme { get; set; }
    }
}
