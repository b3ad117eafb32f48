/*
 * Wraps a Configuracao value as a command. With the parameterless constructor, it keeps its
 * default until the property is set.
 */
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracoesComando : Comando
    {
        public SalvarConfiguracoesComando()
        {
        }

        public SalvarConfiguracoesComando(Configuracao config)
        {
            this.Configuracao = config;
        }
        public Configuracao Configuracao { get; set; }
    }
}
