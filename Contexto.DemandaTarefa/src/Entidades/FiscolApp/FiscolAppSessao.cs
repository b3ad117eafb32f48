/*
 * Holds one app session for a user and company: its token, login, last access and optional logout
 * times, app version, device code and RegistrationId.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades.FiscolApp
{
    public class FiscolAppSessao
    {
        public int Codigo { get; set; }
        public string Token { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoEmpresa { get; set; }

        public DateTime DataHoraLogin { get; set; }
        /// <summary>
        /// Null here means no logout time is stored for the session.
        /// </summary>
        public DateTime? DataHoraLogout { get; set; }

        public DateTime DataHoraUltimoAcesso { get; set; }

        public string VersaoApp { get; set; }
        public string CodigoDispositivo { get; set; }
        public string RegistrationId { get; set; }
    }
}
