/*
 * A list of Config rows plus a count of configurations that is set separately.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Dominio.Controle.ObjetoValor
{
    public class Configuracoes
    {
        public List<Config> Configs { get; set; }
        public int QtdConfiguracoes { get; set; }
    }
}
