/*
 * Carries a ContestacaoJustificativa entity to save, together with the acting user's code. The
 * command holds the entity reference itself.
 */
using InfraEstrutura.Geral;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class SalvarJustificativaComando : Comando
    {
        public Contexto.Setores.Entidades.ContestacaoJustificativa Justificativa { get; set; }
        public int CodigoUsuario { get; set; }

        public SalvarJustificativaComando(Contexto.Setores.Entidades.ContestacaoJustificativa justificativa, int codigoUsuario)
        {
            Justificativa = justificativa;
            CodigoUsuario = codigoUsuario;
        }
    }
}
