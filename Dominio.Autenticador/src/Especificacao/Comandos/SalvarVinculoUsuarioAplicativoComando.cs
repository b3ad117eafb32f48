/*
 * Carries a GUID string, an application code and a user code; the guid argument is stored in the
 * property named Grid.
 */
using InfraEstrutura.Geral;
using System;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarVinculoUsuarioAplicativoComando : Comando
    {
        public SalvarVinculoUsuarioAplicativoComando(String guid, int CodigoApp, int codigoUsuario)
        {
            Grid = guid;
            // The parameter shares the property's name, so this. is needed to reach the property.
            this.CodigoApp = CodigoApp;
            CodigoUsuario = codigoUsuario;
        }

        public String Grid { get; set; }

        public int CodigoApp { get; set; }

        public int CodigoUsuario { get; set; }

    }
}
