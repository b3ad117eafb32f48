/*
 * Five get-only string properties; SOLICITACAO is text, not the EnumSolicitacao enum.
 */
using Dominio.Comum;
using Dominio.Operacao.ObjetoValor.Cortex.Enum;

namespace Dominio.Operacao.ObjetoValor.Cortex
{
    public interface IPOSINF
    {
        string SOLICITACAO { get; }
        string DDATA { get; }
        string CAMPO1 { get; }
        string CAMPO2 { get; }
        string CAMPO3 { get; }
    };
}
