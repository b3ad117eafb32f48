/*
 * Carries source and destination folder codes and a user code; all three are plain ints, so
 * swapped arguments still compile.
 */
using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class MoverPastaComando : Comando
    {
        public MoverPastaComando(int codigoPastaOrigem, int codigoPastaDestino, int codigoUsuario)
        {
            CodigoPastaOrigem = codigoPastaOrigem;
            CodigoPastaDestino = codigoPastaDestino;
            CodigoUsuario = codigoUsuario;
        }

        public int CodigoPastaOrigem { get; set; }
        public int CodigoPastaDestino { get; set; }
        public int CodigoUsuario { get; set; }
    }
}
