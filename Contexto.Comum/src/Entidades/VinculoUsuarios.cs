/*
 * Links an authenticator user to a GIS user by code, with a Token, a string Ativo flag and
 * navigations to both.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    public class VinculoUsuarios
    {
        public int Codigo { get; set; }

        public int CodigoUsuarioAutenticador { get; set; }

        public int CodigoUsuarioGis { get; set; }

        /// <summary>
        /// NotMapped keeps UsuarioDashboard out of the EF model, so it is never loaded or saved.
        /// </summary>
        [NotMapped]
        public string UsuarioDashboard { get; set; }

        public string Token { get; set; }
        public string Ativo { get; set; }

        #region Propriedades relacionadas

        public virtual UsuarioAutenticador UsuarioAutenticador { get; set; }

        public virtual Usuario UsuarioGis { get; set; }
        #endregion
    }
}
