/*
 * Generic envelope whose only content is the message instance, limited to reference types.
 */
namespace Dominio.CadastroFormas.ObjetoValor.Eventos
{
    public class Pacote<T> where T : class
    {
        public T Mensagem { get; set; }
    }
}
