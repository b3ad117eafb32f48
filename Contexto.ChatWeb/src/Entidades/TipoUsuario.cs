/*
 * Serializable user-type lookup whose two collections are the inverse sides of the
 * Mensagem.TipoUsuario and MensagemVisualizacao.TipoUsuario navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;


namespace Contexto.ChatWeb.Entidades
{
    [Serializable]
    public class TipoUsuario
    {
        #region Propriedades
        
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public virtual ICollection<Mensagem> Mensagens { get; set; }
        public virtual ICollection<MensagemVisualizacao> MensagensVisualizacoes { get; set; }

        
        #endregion Propriedades
    }
}
