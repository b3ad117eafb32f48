/*
 * Key pairing a vehicle code with an ordering flag for cached point lists.
 */
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public class KeyDictionary
    {
        public int CodigoVeiculo { get; set; }
        public bool Asc { get; set; }
    }
}
