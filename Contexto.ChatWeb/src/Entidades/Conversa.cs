/*
 * Conversation entity mapped by Entity Framework that owns the Mensagem rows pointing back through
 * CodigoConversa. NomeGrupo and Integrantes are [NotMapped], so they are filled in memory and
 * never stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Entidades
{
    [Serializable]
    public class Conversa
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public string Tipo { get; set; }
        public int? CodigoEmpresa { get; set; }
        [NotMapped]
        public string NomeGrupo { get; set; }
        [NotMapped]
        public List<string> Integrantes { get; set; }
        public virtual ICollection<Mensagem> Mensagens { get; set; }	
    }
}
