/*
 * Command that registers an app session from a session token, a user code, a company code and a
 * device identifier.
 */
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class RegistrarFiscolAppSessaoComando : Comando
    {
        public RegistrarFiscolAppSessaoComando(string tokenSessao, int codigoUsuario, int codigoEmpresa, string idDispositivo)
        {
            Token = tokenSessao;
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
            // The idDispositivo argument is stored in CodigoDispositivo.
            CodigoDispositivo = idDispositivo;
        }

        public string Token { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoEmpresa { get; set; }

        public string CodigoDispositivo { get; set; }
    }
}
