/*
 * Command that binds a device registration token to a session, a company and a device identifier.
 */
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class AtualizarTokenSessaoComando : Comando
    {
        public AtualizarTokenSessaoComando(int codigoSessao, string token, int codigoEmpresa, string codigoDispositivo)
        {
            // The token parameter is stored in RegistrationId.
            RegistrationId = token;
            CodigoSessao = codigoSessao;
            CodigoEmpresa = codigoEmpresa;
            CodigoDispositivo = codigoDispositivo;
        }
        public int CodigoSessao { get; set; }
        public string RegistrationId { get; set; }
        public int CodigoEmpresa { get; set; }
        public string CodigoDispositivo { get; set; }
        /// <summary>
        /// The constructor does not set CodigoTokenGoogle, so it stays 0 until something assigns
        /// it.
        /// </summary>
        public int CodigoTokenGoogle { get; set; }
    }
}
