/*
 * Pairs an FCV code with its list of circular shapes.
 */
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    public class FormasAlteradas
    {
        public int CodigoFCV { get; set; }
        public List<FormaCircular> ListaFormaCircular { get; set; }
    }
}
