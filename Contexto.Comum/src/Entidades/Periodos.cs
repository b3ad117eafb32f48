/*
 * Plain record of a named period with optional start, end and duration. Duracao is stored on its
 * own and is not computed from Inicio and Fim.
 */
using System;

namespace Contexto.Comum.Entidades
{
    public class Periodos
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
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
