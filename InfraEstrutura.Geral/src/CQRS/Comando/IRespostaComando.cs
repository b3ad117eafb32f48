/*
 * Command result that carries only a settable success flag.
 */
namespace InfraEstrutura.Geral.CQRS.Comando
{
    public interface IRespostaComando
    {
        bool IsSucesso { get; set; }
    }
}
