/*
 * Command that pairs a session token with an app version string. Both are stored as given, with no
 * check for null or empty values.
 */
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class AtualizarVersaoFiscolAppSessaoComando : Comando
    {
        public AtualizarVersaoFiscolAppSessaoComando(string tokenSessao, string versaoApp)
        {
            Token = tokenSessao;
            VersaoApp = versaoApp;
        }

        public string Token { get; set; }

        public string VersaoApp { get; set; }
    }
}
