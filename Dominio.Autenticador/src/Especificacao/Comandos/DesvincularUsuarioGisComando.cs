/*
 * Wraps a whole VinculoUsuarios entity, not just its code, as the input for unlinking.
 */
using Contexto.Comum.Entidades;
using InfraEstrutura.Geral;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class DesvincularUsuarioGisComando : Comando
    {
        public DesvincularUsuarioGisComando(VinculoUsuarios vinculo)
        {
            Vinculo = vinculo;
        }

        public VinculoUsuarios Vinculo { get; set; }
    }
}
