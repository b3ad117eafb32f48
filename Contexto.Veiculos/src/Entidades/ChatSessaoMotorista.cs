/*
 * Entity for one driver chat session, linking the session to its group messages and group
 * memberships through two collections.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// A driver's chat session on a vehicle's tablet, with the device and server start and end
    /// times.
    /// </summary>
    [Serializable]
    public class ChatSessaoMotorista
    {
        public int Codigo { get; set; }
        public int? CodigoVeiculoDispositivo { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Inicio and Fim are nullable, so a session may have no start or end time recorded.
        /// </summary>
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public string MatriculaMotorista { get; set; }
        public DateTime? InicioServidor { get; set; }
        public DateTime? FimServidor { get; set; }
        /// <summary>
        /// Vehicle and line codes are nullable, but CodigoEmpresa is not and reads 0 when unset.
        /// </summary>
        public int? CodigoVeiculo { get; set; }
        public int? CodigoLinha { get; set; }
        public string RegistrationID { get; set; }
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// No constructor creates these collections, so they are null on a new instance until
        /// assigned or loaded.
        /// </summary>
        public virtual ICollection<ChatGrupoMensagem> ChatGrupoMensagens { get; set; }
        public virtual ICollection<ChatGrupoSessaoMotorista> ChatGrupoSessaoMotoristas { get; set; }
    }
}
