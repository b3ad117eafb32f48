/*
 * Grants one Perfil to a user type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    public class Permissao
    {
        public int Codigo { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public int CodigoPerfil { get; set; }

        public virtual Perfil Perfil { get; set; }

        /// <summary>
        /// NotMapped, so this list is never loaded from or saved to the database and stays null
        /// unless filled in memory.
        /// </summary>
        [NotMapped]
        public virtual List<Perfil> ListaPerfis { get; set; }
    }

}
