/*
 * Names the link to activate and, optionally, one to deactivate in the same save.
 */
using InfraEstrutura.Geral;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class AtivarVinculoUsuarioComando : Comando
    {
        public AtivarVinculoUsuarioComando() { }
        public AtivarVinculoUsuarioComando(int ativo, int? inativo)
        {
            CodigoVinculoAtivo = ativo;
            CodigoVinculoInativo = inativo;
        }

        /// <summary>
        /// Null means no link is deactivated.
        /// </summary>
        public int? CodigoVinculoInativo { get; set; }
        public int CodigoVinculoAtivo { get; set; }
    }
}
