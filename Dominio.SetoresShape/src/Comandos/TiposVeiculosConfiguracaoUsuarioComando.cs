/*
 * Wraps a sequence of per-user vehicle-type settings into one command. The sequence is stored as
 * given, so a lazy query passed in is enumerated only when a handler reads TiposVeiculos.
 */
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;


namespace Dominio.SetoresShape.Comandos
{
    #region Comando
    public class TiposVeiculosConfiguracaoUsuarioComando : Comando
    {
        #region Propriedades

        #region Públicas

        public IEnumerable<TiposVeiculosConfiguracaoUsuario> TiposVeiculos { get; set; }

        #endregion

        #endregion


        public TiposVeiculosConfiguracaoUsuarioComando(IEnumerable<TiposVeiculosConfiguracaoUsuario> tiposVeiculos)
        {
            TiposVeiculos = tiposVeiculos;
        }
    }
    #endregion
}
