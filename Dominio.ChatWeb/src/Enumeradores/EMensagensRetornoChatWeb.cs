using InfraEstrutura.Utils;
using System.ComponentModel;

namespace Dominio.ChatWeb.Enumeradores
{
    /// <summary>
    /// Return messages for chat operations. Each member pairs a ChaveXml lookup key with a
    /// Description text. Values are set explicitly and are not contiguous, so never derive a member
    /// from its position.
    /// </summary>
    public enum EMensagensRetornoChatWeb
    {

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarConfiguracoesAvisosSucesso")]
        [Description("Configuração salva com sucesso.")]
        SalvarConfiguracoesAvisosSucesso = 1,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarConfiguracoesAvisosErro")]
        [Description("Erro ao salvar a configuração, consulte o Elmah.")]
        SalvarConfiguracoesAvisosErro = 2,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarNovoGrupoSucesso")]
        [Description("Novo grupo cadastrado com sucesso.")]
        SalvarNovoGrupoSucesso = 3,

        /// <summary>
        /// Value 4 is absent. The error counterpart of SalvarNovoGrupoSucesso (3) is 5, not 4.
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarNovoGrupoErro")]
        [Description("Erro ao salvar grupo, consulte o Elmah.")]
        SalvarNovoGrupoErro = 5,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarAlteracaoGrupoSucesso")]
        [Description("Motoristas cadastrados com sucesso.")]
        SalvarAlteracaoGrupoSucesso = 6,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarAlteracaoGrupoErro")]
        [Description("Erro ao salvar os motoristas no grupo, consulte o Elmah.")]
        SalvarAlteracaoGrupoErro = 7,

        [ChaveXml("/bus_coleta/dominio/chat_web/ExcluirIntegranteGrupoSucesso")]
        [Description("Motorista excluido do grupo com sucesso.")]
        ExcluirIntegranteGrupoSucesso = 8,

        [ChaveXml("/bus_coleta/dominio/chat_web/ExcluirIntegranteGrupoErro")]
        [Description("Erro ao excluir motorista do grupo.")]
        ExcluirIntegranteGrupoErro = 9,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarConversaSucesso")]
        [Description("Conversa salva com sucesso.")]
        SalvarConversaSucesso = 10,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarConversaErro")]
        [Description("Erro ao salvar Conversa.")]
        SalvarConversaErro = 11,

        /// <summary>
        /// Format text taking two arguments: {0} is the entity type and {1} is its status.
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarConfiguracaoValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        SalvarConfiguracaoValidacaoEntityFalha = 12,

        /// <summary>
        /// Format text taking two arguments: {0} is the property name and {1} is the error text.
        /// The leading dash suits one line per failing property.
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarConfiguracaoValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        SalvarConfiguracaoValidacaoEntityPropriedadeFalha = 13,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarMensagemSucesso")]
        [Description("Mensagem salva com sucesso.")]
        SalvarMensagemSucesso = 14,

        [ChaveXml("/bus_coleta/dominio/chat_web/SalvarMensagemErro")]
        [Description("Erro ao salvar mensagem.")]
        SalvarMensagemErro = 15,

    }
}
