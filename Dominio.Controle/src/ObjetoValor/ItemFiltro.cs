/*
 * A named filter with its search values, typed as object so values of any kind fit.
 */
using System.Collections.Generic;
using System.Net.Http;
using Dominio.Controle.Especificacao;

namespace Dominio.Controle.ObjetoValor
{
    public class ItemFiltro
    {
        public string Nome { get; set; }

        public List<object> Pesquisa { get; set; }
    }
}
