using InfraEstrutura.Utils;
using System.ComponentModel;

namespace Dominio.Terminais.Enumeradores
{
    /// <summary>
    /// Enumerador de retorno do dispositivo
    /// </summary>
    public enum EMensagensRetornoDispositivo
    {
        #region Salvar

        /// <summary>
        /// Mensagem de sucesso na insersão do dispositivo
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoSalvarSucesso")]
        [DescriptionAttribute("Dispositivo salvo com sucesso!")]
        DispositivoSalvarSucesso = 1,

        /// <summary>
        /// Mensagem de falha na insersão do dispositivo
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoSalvarFalha")]
        [DescriptionAttribute("Erro ao salvar a dispositivo, consulte o Elmah")]
        DispositivoSalvarFalha = 2,

        /// <summary>
        /// Mensagem onde a entidade não passou na validação da entidade
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoSalvarValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        DispositivoSalvarValidacaoEntityFalha = 3,

        /// <summary>
        /// Mensagem onde a entidade não passou na validação da entidade
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoSalvarValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        DispositivoSalvarValidacaoEntityPropriedadeFalha = 4,

        #endregion Salvar

        #region Excluir

        /// <summary>
        /// Mensagem onde o dispositivo foi excluida com sucesso!
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoExclusaoSucesso")]
        [DescriptionAttribute("Dispositivo excluido com sucesso")]
        DispositivoExclusaoSucesso = 5,

        /// <summary>
        /// Mensagem de falha na exclusao do dispositivo
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoExclusaoFalha")]
        [DescriptionAttribute("Erro ao excluir a dispositivo, consulte o Elmah")]
        DispositivoExclusaoFalha = 6,

        /// <summary>
        /// Mensagem onde a entidade não passou na validação da entidade
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoExclusaoValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        DispositivoExclusaoValidacaoEntityFalha = 7,

        /// <summary>
        /// Mensagem onde a entidade não passou na validação da entidade
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoExclusaoValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        DispositivoExclusaoValidacaoEntityPropriedadeFalha = 8,


        #endregion Excluir

        /// <summary>
        /// Mensagem de aviso Dispositivo instalado em algum painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoExclusaoComVinculo")]
        [Description("Dispositivo vinculado a um painel!")]
        DispositivoExclusaoComVinculo = 11,

        #region Validações

        /// <summary>
        /// Mensagem de erro quando o usuario não é da mesma empresa que o dispositivo
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoValidacaoEmpresaPertencente")]
        [Description("Dispositivo não relacionado ao empresa do usuário.")]
        DispositivoValidacaoEmpresaPertencente = 9,

        #endregion Validações

        /// <summary>
        /// Mensagem onde o dispositivo foi alterado com sucesso!
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/DispositivoEditarSucesso")]
        [DescriptionAttribute("Dispositivo alterado com sucesso!")]
        DispositivoEditarSucesso = 10
    }

    /// <summary>
    /// Enumerador de retorno do Painel.
    /// </summary>
    public enum EMensagensRetornoPainel
    {
        #region Salvar

        /// <summary>
        /// Mensagem de sucesso na insersão do Painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelSalvarSucesso")]
        [DescriptionAttribute("Painel salvo com sucesso")]
        PainelSalvarSucesso = 1,

        /// <summary>
        /// Mensagem de falha na insersão da Painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelSalvarFalha")]
        [DescriptionAttribute("Erro ao salvar a painel, consulte o Elmah")]
        PainelSalvarFalha = 2,

        /// <summary>
        /// Mensagem onde a entidade não passou na validação da entidade
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelSalvarValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        PainelSalvarValidacaoEntityFalha = 3,

        /// <summary>
        /// Mensagem onde a entidade não passou na validação da entidade
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelSalvarValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        PainelSalvarValidacaoEntityPropriedadeFalha = 4,

        #endregion Salvar

        #region Excluir

        /// <summary>
        /// Mensagem onde o painel foi excluida com sucesso!
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelExcluirSucesso")]
        [DescriptionAttribute("Painel excluido com sucesso")]
        PainelExclusaoSucesso = 5,

        /// <summary>
        /// Mensagem de falha na exclusao do painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelExcluirFalha")]
        [DescriptionAttribute("Erro ao excluir o painel, consulte o Elmah")]
        PainelExclusaoFalha = 6,

        #endregion Excluir

        #region Desativar

        /// <summary>
        /// Mensagem onde o painel foi dasativado com sucesso!
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelDesativarSucesso")]
        [DescriptionAttribute("Painel desativado com sucesso")]
        PainelDesativacaoSucesso = 7,

        /// <summary>
        /// Mensagem de falha na desativação painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelDesativarFalha")]
        [DescriptionAttribute("Erro ao desativar o painel, consulte o Elmah")]
        PainelDesativacaoFalha = 8,

        #endregion Desativar

        #region Ativar Painel

        /// <summary>
        /// Mensagem onde o painel foi ativado com sucesso!
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelAtivarSucesso")]
        [DescriptionAttribute("Painel ativado com sucesso!")]
        PainelAtivacaoSucesso = 9,

        /// <summary>
        /// Mensagem de falha na ativação do painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelAtivarFalha")]
        [DescriptionAttribute("Erro ao desativar o painel, consulte o Elmah")]
        PainelAtivacaoFalha = 10,

        #endregion Ativar Painel

        #region ConfiguracaoPainel

        /// <summary>
        /// Mensagem onde as configurações painel foram salvas com sucesso!
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelFinalSalvarSucesso")]
        [DescriptionAttribute("Configurações Painel salvas com sucesso")]
        PainelFinalSalvarSucesso = 11,

        /// <summary>
        /// Mensagem de falha ao salvar as configurações do painel
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelFinalSalvarFalha")]
        [DescriptionAttribute("Erro ao salvar as Configurações do Painel, consulte o Elmah")]
        PainelFinalSalvarFalha = 12,

        #endregion

        /// <summary>
        /// Mensagem de aviso que o dispositivo não está mais disponível
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelSalvarDispositivoNaoDisponivel")]
        [DescriptionAttribute("Não é possivel salvar painel com esse dispositivo {0}, não está mais disponível")]
        PainelSalvarDispositivoNaoDisponivel = 13,


        /// <summary>
        /// Mensagem de aviso que o painel ja está ativo
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/PainelJaAtivo")]
        [DescriptionAttribute("Não é possivel ativar esse painel, ja foi ativado!")]
        PainelJaAtivo = 14,

        /// <summary>
        /// Mensagem de aviso que o painel já está sendo salvo por outro processo
        /// </summary>
        [ChaveXml("/bus_coleta/dominio/terminais/SalvarConfiguracaoPainel")]
        [DescriptionAttribute("Painel já está sendo salvo por outro processo!")]
        SalvarConfiguracaoPainel = 15,
    }
}
