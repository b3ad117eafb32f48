/*
 * Result codes for saving login events and user access. The members run from 1 to 8 in success and
 * failure pairs, with odd values for success and even values for failure. Each member carries a
 * ChaveXml path and a Description text. No member has the value 0, so
 * default(EMensagensRetornoEventosLogin) matches none of them.
 */
using System.ComponentModel;
using InfraEstrutura.Utils;

namespace Dominio.Autenticador.Enumeradores
{
    public enum EMensagensRetornoEventosLogin
    {
        [ChaveXml("/bus_coleta/dominio/autenticador/SalvarEventoLoginSucesso")]
        [Description("Evento de Login salvo com sucesso!")]
        EventoLoginSalvarSucesso = 1,

        [ChaveXml("/bus_coleta/dominio/autenticador/SalvarEventoLoginFalha")]
        [Description("Falha ao salvar Evento de Login!")]
        EventoLoginSalvarFalha = 2,

        [ChaveXml("/bus_coleta/dominio/autenticador/SalvarEventoLoginSumarizadoSucesso")]
        [Description("Evento de Login Sumarizado salvo com sucesso!")]
        EventoLoginSumarizadoSalvarSucesso = 3,

        [ChaveXml("/bus_coleta/dominio/autenticador/SalvarEventoLoginSumarizadoFalha")]
        [Description("Falha ao salvar Evento de Login Sumarizado!")]
        EventoLoginSumarizadoSalvarFalha = 4,

        /// <summary>
        /// Values 5 and 6 cover changes to summarized events, so their ChaveXml paths say Alterar
        /// instead of Salvar.
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/autenticador/AlterarEventoLoginSumarizadoSucesso")]
        [Description("Evento de Login Sumarizado alterado com sucesso!")]
        EventoLoginSumarizadoAlterarSucesso = 5,

        [ChaveXml("/bus_coleta/dominio/autenticador/AlterarEventoLoginSumarizadoFalha")]
        [Description("Falha ao Alterar Evento de Login Sumarizado!")]
        EventoLoginSumarizadoAlterarFalha = 6,

        /// <summary>
        /// The last pair concerns user access rather than login events.
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/autenticador/SalvarUsuarioAcessoSucesso")]
        [Description("Usuário Acesso salvo com sucesso!")]
        UsuarioAcessoSalvarSucesso = 7,

        [ChaveXml("/bus_coleta/dominio/autenticador/SalvarUsuarioAcessoFalha")]
        [Description("Falha ao salvar Usuário Acesso!")]
        UsuarioAcessoSalvarFalha = 8
    }
}
