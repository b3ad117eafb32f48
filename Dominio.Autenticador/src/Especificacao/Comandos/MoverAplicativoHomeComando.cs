/*
 * Carries the application code, an integer application type and the user's code for the move; all
 * three are ints, so their order matters.
 */
using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class MoverAplicativoHomeComando : Comando
    {
        public MoverAplicativoHomeComando(int codigoAplicativo, int tipoAplicativo, int codigoUsuario)
        {
            CodigoAplicativo = codigoAplicativo;
            TipoAplicativo = tipoAplicativo;
            CodigoUsuario = codigoUsuario;
        }

        public int CodigoAplicativo { get; set; }

        public int TipoAplicativo { get; set; }

        public int CodigoUsuario { get; set; }
    }
}
