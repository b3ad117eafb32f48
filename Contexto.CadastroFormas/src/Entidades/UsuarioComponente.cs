/*
 * Grants a TipoAcessoComponente to a Usuario for a component code; all three codes are nullable,
 * so any link can be absent.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Entidades
{
    public class UsuarioComponente
    {
        public int Codigo { get; set; }
        public TipoAcessoComponente TipoAcesso { get; set; }
        public Usuario Usuario { get; set; }

        public int? CoditoTipoAcesso { get; set; }
        public int? CodigoUsuario { get; set; }
        public int? CodigoComponenteControllerAction { get; set; }
    }
}
