/*
 * Holds only a platform identification string.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class LinhaPlataforma
    {
        public string IdentificacaoPlataforma { get; set; }

    }
}
