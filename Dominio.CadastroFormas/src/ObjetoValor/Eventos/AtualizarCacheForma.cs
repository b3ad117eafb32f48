/*
 * Builds the cache-refresh event for one shape: GetPacoteEvento wraps a message holding only the
 * shape code inside a Pacote envelope.
 */
namespace Dominio.CadastroFormas.ObjetoValor.Eventos
{
    public class AtualizarCacheForma
    {
        public int CodigoForma { get; set; }

        public static Pacote<AtualizarCacheForma> GetPacoteEvento(int codigoForma)
        {
            return new Pacote<AtualizarCacheForma>
            {
                Mensagem = new AtualizarCacheForma
                {
                    CodigoForma = codigoForma
                }
            };
        }
    }
}
