/*
 * Adds no members to TerminalCoordenadas; ComparadorTerminalCoordenada compares instances by
 * Codigo.
 */
using Contexto.Operacao.Entidades;
namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ProjetoTerminalCoordenada : TerminalCoordenadas
    {

    }
}
