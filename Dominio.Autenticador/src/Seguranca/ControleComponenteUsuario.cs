using Dominio.Autenticador.Contratos.Aplicacao;
using System;
using System.Collections.Generic;
using System.Web;

namespace Dominio.Autenticador.Seguranca
{
    public class ControleComponenteUsuario
    {

        private IAutenticadorConsultaServico _servico = null;

        private static String SEPARADOR_CHAVE = "/";

        public ControleComponenteUsuario(IAutenticadorConsultaServico servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// Builds the lookup key by joining controller and action with "/". For example, controller
        /// "Home" and action "Index" give "Home/Index".
        /// </summary>
        public String GetKey(String controller, String action)
        {
            return controller + ControleComponenteUsuario.SEPARADOR_CHAVE + action;
        }

        /// <summary>
        /// Passes the guid straight to the query service, unchecked.
        /// </summary>
        public Contexto.Comum.Entidades.UsuarioUrl CarregarPorGuid(string guid)
        {
            return _servico.CarregarUsuarioPorGuid(guid);
        }

        public Dictionary<string, TipoAcesso> LoadUsuariosComponentes(int usuarioId)
        {
            return new Dictionary<string, TipoAcesso>();
        }
    }

}
