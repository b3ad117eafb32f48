/*
 * Checks that telling the channel's observer to move a connection to a new GUID updates the user
 * registered under the old one; the finally block removes both GUIDs so the shared singleton keeps
 * no test user.
 */
using Dominio.ChatWeb.Eventos;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>ChatWeb: the live channel's users, as the channel registers them on connecting.</summary>
    public class ChatWebTests
    {
        [Fact]
        public void Canal_AtualizarGuid_OUsuarioPassaAONovoGuid()
        {
            // Constructing the signal with "H8-ANTIGO" is what puts the user where AtualizarGuid
            // can find it.
            var usuario = new ChatWebSignal(Base + 1, null, "H8-ANTIGO");
            try
            {
                ChatWebMQObserver.Instance().AtualizarGuid("H8-ANTIGO", "H8-NOVO");

                Assert.Equal("H8-NOVO", usuario.ConnectionID);
            }
            finally
            {
                ChatWebMQObserver.Instance().RemoverUsuario("H8-ANTIGO");
                ChatWebMQObserver.Instance().RemoverUsuario("H8-NOVO");
            }
        }
    }
}
