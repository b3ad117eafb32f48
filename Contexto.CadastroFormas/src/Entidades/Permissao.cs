/*
 * Grants a Perfil to a user type; ListaPerfis is excluded from database mapping and holds only
 * profiles assigned in memory.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Entidades
{
    public class Permissao
    {
        public int Codigo { get; set; }
        public int CodigoTipoUsuario { get; set; }
        public int CodigoPerfil { get; set; }
        public virtual Perfil Perfil { get; set; }
        [NotMapped]
        public virtual List<Perfil> ListaPerfis { get; set; }

    }
}
