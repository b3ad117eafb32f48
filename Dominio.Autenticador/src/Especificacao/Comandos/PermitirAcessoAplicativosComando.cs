/*
 * Pairs an application code with a PermitirTodosUsuarios flag, both copied unchanged.
 */
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class PermitirAcessoAplicativosComando : Comando
    {
        public PermitirAcessoAplicativosComando(int codigoAplicativo, bool permitirTodosUsuarios)
        {
            CodigoAplicativo = codigoAplicativo;
            PermitirTodosUsuarios = permitirTodosUsuarios;
        }

        public int CodigoAplicativo { get; set; }

        public bool PermitirTodosUsuarios { get; set; }
    }
}
