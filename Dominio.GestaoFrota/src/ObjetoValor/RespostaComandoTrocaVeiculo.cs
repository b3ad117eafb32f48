/*
 * Reply to a vehicle-swap post: an error flag and a message.
 */
namespace Dominio.GestaoFrota.ObjetoValor
{
    public class RespostaComandoTrocaVeiculo
    {
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
    }
}
