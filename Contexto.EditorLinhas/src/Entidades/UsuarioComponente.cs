using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Entidades
{
    public class UsuarioComponente
    {
        public int Codigo { get; set; }
        public TipoAcessoComponente TipoAcesso { get; set; }
        public Usuario Usuario { get; set; }

        /// <summary>
        /// All three codes are nullable, so a row can omit the type, the user or the component.
        /// </summary>
        public int? CoditoTipoAcesso { get; set; }
        public int? CodigoUsuario { get; set; }
        public int? CodigoComponenteControllerAction { get; set; }
    }
}
