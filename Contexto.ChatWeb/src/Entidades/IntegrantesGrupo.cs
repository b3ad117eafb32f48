/*
 * Member row of a GrupoChat, tied to it by CodigoGrupo and the Grupo navigation, and collected in
 * GrupoChat.Motoristas.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Entidades
{
    public class IntegrantesGrupo
    {
        #region Propriedades
        
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Matricula { get; set; }
        public string Nome { get; set; }
 	    public virtual GrupoChat Grupo { get; set; }   
        #endregion Propriedades
    }
}
