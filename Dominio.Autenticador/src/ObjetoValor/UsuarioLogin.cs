/*
 * Adapts the user entity for a login form: three properties forward to inherited fields, so
 * reading or writing them changes the base entity, and annotations mark them required and label
 * them.
 */
using System.ComponentModel.DataAnnotations;


using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.ObjetoValor
{
    public class UsuarioLogin : Usuario
    {
        /// <summary>
        /// Shares storage with base.Nome, so setting UserName overwrites the entity's name.
        /// </summary>
        [Required]
        [Display(Name = "User name")]
        public string UserName { get { return base.Nome; } set { base.Nome = value; } }

        [Required]
        [Display(Name = "Empresa")]
        public int EmpresaUsuario { get { return base.CodigoEmpresa; } set { base.CodigoEmpresa = value; }}

        /// <summary>
        /// Reads and writes the inherited Senha field directly, with no transformation here.
        /// </summary>
        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get { return base.Senha; } set { base.Senha = value; } }

        [Display(Name = "Remember me?")]
        public bool RememberMe { get; set; }

        public int? UsuarioAutenticador { get; set; }
        public int? UsuarioDashboard { get; set; }
        public string PasswordDash { get; set; }
        public string UrlAutenticador { get; set; }
        public bool EsqueceuSenha { get; set; }
    }
}
