/*
 * Carries application, folder and user codes; all are ints, so callers must keep the order
 * application, folder, user.
 */
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarAplicativoPastaComando : Comando
    {
        public SalvarAplicativoPastaComando(int codigoAplicativo, int codigoPasta, int codigoUsuario)
        {
            CodigoPasta = codigoPasta;
            CodigoAplicativo = codigoAplicativo;
            CodigoUsuario = codigoUsuario;
        }

        public int CodigoPasta { get; set; }

        public int CodigoAplicativo { get; set; }

        public int CodigoUsuario { get; set; }

    }
}
