/*
 * Builds a vehicle's situation row, storing the situation as text rather than as the enum.
 */
using Aplicacao.Geral.Componente.Utils;
using Dominio.Setores.Enumeradores;

namespace Dominio.Setores.ObjetoValor
{
    public class VeiculoSituacao
    {
        public VeiculoSituacao(int codigoVeiculo, TipoSituacaoSetor situacao, string controle)
        {
            CodigoVeiculo = codigoVeiculo;
            // Stores the text returned by Descricao() from the imported utilities, so Situacao
            // holds display text and cannot be compared as an enum value.
            Situacao = situacao.Descricao();
            Controle = controle;
        }

        public int CodigoVeiculo { get; set; }
        public string Situacao { get; set; }
        public string Controle { get; set; }
    }
}
