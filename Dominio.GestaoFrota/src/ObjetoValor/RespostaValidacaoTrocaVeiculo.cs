/*
 * Reply to a swap validation: a message, a response kind and a command.
 */
namespace Dominio.GestaoFrota.ObjetoValor
{
    public class RespostaValidacaoTrocaVeiculo
    {
        public string Mensagem { get; set; }
        public Enumeradores.TipoRespostaTrocaVeiculo Resposta { get; set; }
        public LinhaTabelaAlterarVeiculoComando Comando { get; set; }
    }
}
