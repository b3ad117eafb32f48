/*
 * Plain data record for a company's period, with a description, type and color string.
 */
using System;

namespace Contexto.EditorRotas.Entidades
{
    public class Periodos
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Inicio, Fim and Duracao are independent nullable values, and nothing here derives one
        /// from the others.
        /// </summary>
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public float? Duracao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public int CodigoOperacoes { get; set; }
        public string TipoPeriodo { get; set; }
        public string CorPeriodo { get; set; }
    }
}
