/*
 * Holds a visit period of a company and operation, with a period type string and Apagado and
 * Exclusivo string flags.
 */
namespace Contexto.Setores.Entidades
{
    public class PeriodoVisita
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int CodigoEmpresa { get; set; }

        public string Apagado { get; set; }

        public int CodigoOperacao { get; set; }

        public string TipoPeriodo { get; set; }
        
        public string Exclusivo { get; set; }
    }
}
