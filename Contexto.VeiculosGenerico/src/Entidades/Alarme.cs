/*
 * Alarm record with scalar columns and two virtual navigation properties that Entity Framework
 * proxies may load on demand.
 */
using System.Collections.Generic;


namespace Contexto.VeiculosGenerico.Entidades
{
    public class Alarme
    {
        /// <summary>
        /// Leaves AlarmesEventos null, unlike DispositivosEventos, which starts its collection
        /// empty.
        /// </summary>
        public Alarme()
        {
            
        }

        public virtual ICollection<AlarmeEvento> AlarmesEventos { get; set; }
        public virtual OperacaoTecnologia OperacaoTecnologia { get; set; }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Modelo { get; set; }
        public string Apagado { get; set; }
        public int CodigoTecnologia { get; set; }
        public int? CodigoOperacoes { get; set; }
    }
}
