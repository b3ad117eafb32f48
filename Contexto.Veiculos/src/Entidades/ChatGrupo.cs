using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// A chat conversation; Lido and Alarme are "T"/"F" flags.
    /// </summary>
    [Serializable]
    public class ChatGrupo
    {
        public int Codigo { get; set; }
        public string Titulo { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        /// <summary>
        /// The counters are nullable, and QuantidadeMensagens + 1 stays null when the count is
        /// null, because lifted int? arithmetic propagates null.
        /// </summary>
        public int? QuantidadeMensagens { get; set; }
        public int? QuantidadeAlertas { get; set; }
        public string Lido { get; set; }
        public string Alarme { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ChatGrupoMensagem> ChatGrupoMensagens { get; set; }
        public virtual ICollection<ChatGrupoSessaoMotorista> ChatGrupoSessaoMotoristas { get; set; }
    }
}
