/*
 * Holds application, user and folder codes with a free-text Favorito value, copied unchecked into
 * the properties.
 */
using System;
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class AplicativoFavoritoComando : Comando
    {
        /// <summary>
        /// Argument order is application, user, favorite, folder; swapping the first two int codes
        /// still compiles.
        /// </summary>
        public AplicativoFavoritoComando(int codigoAplicativo, int codigoUsuario, String favorito, int codigoPasta)
        {
            CodigoUsuario = codigoUsuario;
            CodigoAplicativo = codigoAplicativo;
            Favorito = favorito;
            CodigoPasta = codigoPasta;
        }
        public int CodigoUsuario { get; set; }

        public int CodigoAplicativo { get; set; }

        public String Favorito { get; set; }

        public int CodigoPasta { get; set; }
    }
}
