/*
 * Carries the code of the justification to delete and the acting user's code. The constructor
 * copies both without checks.
 */
using InfraEstrutura.Geral;
using Contexto.Setores.Entidades;
using Dominio.Setores.ObjetoValor;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Comando de exclusão de justificativa
    /// </summary>
    public class ExcluirJustificativaComando : Comando
    {
        public int CodigoJustificativa { get; set; }
        public int CodigoUsuario { get; set; }

        public ExcluirJustificativaComando(int codigoJustificativa, int codigoUsuario)
        {
            this.CodigoJustificativa = codigoJustificativa;            
            this.CodigoUsuario = codigoUsuario;
        }
    }
}
