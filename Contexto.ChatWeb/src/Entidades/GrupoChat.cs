/*
 * Chat group entity whose members are the IntegrantesGrupo rows in Motoristas. UltimaMensagem,
 * StatusUltimaMensagemGrupo and DescricaoDataInicio are [NotMapped], so only DataInicio and the
 * other plain fields are stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Entidades
{
    public class GrupoChat
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Nome { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public DateTime DataInicio { get; set; }
        public virtual ICollection<IntegrantesGrupo> Motoristas { get; set; }
        [NotMapped]
        public Mensagem UltimaMensagem { get; set; }
        [NotMapped]
        public string StatusUltimaMensagemGrupo { get; set; }
        [NotMapped]
        public string DescricaoDataInicio
        {
            get
            {
                // Compares calendar days on the local clock. A group created at 09:05 today gives
                // "Criado hoje às 09:05", and any other day gives "Criado " plus dd/MM/yyyy. The
                // ':' and '/' take the current culture's separators.
                if (DataInicio.Date == DateTime.Now.Date)
                   return "Criado hoje às " + String.Format("{0:HH:mm}", DataInicio);
                else
                    return "Criado " + String.Format("{0:dd/MM/yyyy}", DataInicio);
            }
        }
        #endregion Propriedades
    }
}
