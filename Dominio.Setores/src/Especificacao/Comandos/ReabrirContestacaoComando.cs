/*
 * Carries the contestation code, company and acting user for reopening a contestation. The
 * constructor copies them with no checks.
 */
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class ReabrirContestacaoComando : Comando
    {
        public int CodigoContestacao { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoUsuario { get; set; }

        public ReabrirContestacaoComando(int codigoContestacao, int codigoEmpresa, int codigoUsuario)
        {
            CodigoContestacao = codigoContestacao;
            CodigoEmpresa = codigoEmpresa;
            CodigoUsuario = codigoUsuario;
        }
    }
}
