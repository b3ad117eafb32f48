using Contexto.VeiculosGenerico;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**
        Descrição: Classe de ObjetoValor onde um veículo pode ter mais de uma operação vinculada.
    **/
    public class OperacaoVinculadaVeiculo
    {        
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public string DescricaoOperacao { get; set; }
    }
}
