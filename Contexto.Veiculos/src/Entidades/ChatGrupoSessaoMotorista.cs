using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Membership of a driver session in a chat group.
    /// </summary>
    [Serializable]
    public class ChatGrupoSessaoMotorista
    {
        public int Codigo { get; set; }
        public int CodigoSessaoMotorista { get; set; }
        public int CodigoChatGrupo { get; set; }

        public virtual ChatGrupo ChatGrupos { get; set; }
        public virtual ChatSessaoMotorista ChatSessaoMotoristas { get; set; }
    }
}
