/*
 * Authenticator-side user account with login, string state flags and a Guid string. Its
 * collections of applications, folders, user links and log entries are virtual. DataAlteracaoSenha
 * is nullable, so an account can have no recorded password change.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
{
    public class UsuarioAutenticador
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public string Senha { get; set; }
        public string Apagado { get; set; }
        public string Bloqueado { get; set; }
        public string Supervisor { get; set; }
        public string Gestor { get; set; }
        public string Guid { get; set; }
        public virtual ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }
        public virtual ICollection<PastaAutenticador> PastasAutenticador { get; set; }
        public virtual ICollection<VinculoUsuarios> VinculoUsuarios { get; set; }
        public virtual ICollection<UsuarioAutenticadorLog> UsuarioAutenticadorLog { get; set; }
        public DateTime? DataAlteracaoSenha { get; set; }
    }
}
