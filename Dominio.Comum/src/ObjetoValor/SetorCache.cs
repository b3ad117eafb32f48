/*
 * Cached sector record holding a code, a description and a short name.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class SetorCache
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
    }
}
