/*
 * Carries a user's code, login, name, password and a list of application codes.
 */
using System.Collections.Generic;
using Dominio.Comum.ModulosSistema.EntidadesOpcoes;

namespace Area.Autenticador.ViewModel
{
    public class UsuarioPermissoesViewModel
    {
        public int CodigoUsuario { get; set; }
        public string Login { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        public List<int> Aplicativos { get; set; }
    }
}
