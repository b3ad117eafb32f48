/*
 * Pairs a Contestacao with a Setor so both travel as one object.
 */
using Contexto.Setores.Entidades;

namespace Dominio.Setores.ObjetoValor
{
    public class ContestacaoComando
    {
        public Contestacao Contestacao { get; set; }
        public Setor Setor { get; set; }
    }
}
