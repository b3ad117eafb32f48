/*
 * Cached period with its code, description, operation code and sector code.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class PeriodosCache
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int CodigoOperacao { get; set; }

        public int CodigoSetor { get; set; }
    }
}
