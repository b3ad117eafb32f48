/*
 * Command payload wrapping one ConfiguracoesAvisos object; the only constructor takes it, so no
 * parameterless construction is possible.
 */
using InfraEstrutura.Geral;
using Contexto.ChatWeb.Entidades;

namespace Dominio.ChatWeb.Comandos
{
    public class SalvarConfiguracoesAvisosComando : Comando
    {
        public ConfiguracoesAvisos Configuracoes { get; set; }

        public SalvarConfiguracoesAvisosComando(ConfiguracoesAvisos configuracoes)
        {
            Configuracoes = configuracoes;
        }
    }
}
