/*
 * Defines the user-facing result messages for route editor operations such as save, delete,
 * activate, rename, duplicate, clone, geocode, scheduling and stage changes. Each member pairs an
 * XML localization key with a Portuguese default text. Most operations have a success member, a
 * failure member and a pair of validation members, a header plus one line per property. Together
 * these let one failed save produce a multi-line report.
 */
using InfraEstrutura.Utils;
using System.ComponentModel;

namespace Dominio.EditorRotas.Enumeradores
{
    /// <summary>
    /// User messages returned by the route commands. ChaveXml gives the localization key, and
    /// Description holds the default text, with {0} and {1} as string.Format placeholders.
    /// </summary>
    public enum EMensagensRetornoSetorRota
    {
        /// <summary>
        /// {0} takes the route name. The text tells the user to draw or import a history next.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarSetorRotaSucesso")]
        [Description("{0}. Desenhe ou importe um histórico para começar.")]
        SalvarSetorRotaSucesso = 1,

        /// <summary>
        /// This text has no placeholder, so no exception detail can be put into it. The user is
        /// sent to the error log instead.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarSetorRotaFalha")]
        [Description("Erro ao salvar a rota, consulte o Elmah.")]
        SalvarSetorRotaFalha = 2,

        /// <summary>
        /// Header line for an entity validation failure: {0} is the entity type and {1} its state.
        /// Each failing property then adds one line using the next member.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarSetorRotaValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        SalvarSetorRotaValidacaoEntityFalha = 3,

        /// <summary>
        /// As an example, string.Format with "Descricao" and "obrigatório" yields - Propriedade:
        /// "Descricao", Erro: "obrigatório". The escaped quotes are printed literally.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarSetorRotaValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        SalvarSetorRotaValidacaoEntityPropriedadeFalha = 4,

        /// <summary>
        /// {0} takes the name of what was deleted, so "Rota 5" gives "Rota 5 excluída.".
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ExcluirSetorRotaSucesso")]
        [Description("{0} excluída.")]
        ExcluirSetorRotaSucesso = 5,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ExcluirSetorRotaFalha")]
        [Description("Erro ao excluir a rota, consulte o Elmah.")]
        ExcluirSetorRotaFalha = 6,

        /// <summary>
        /// Same header text as the save validation member, but with its own key, so a translation
        /// can word each operation differently.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ExcluirSetorRotaValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        ExcluirSetorRotaValidacaoEntityFalha = 7,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ExcluirSetorRotaValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        ExcluirSetorRotaValidacaoEntityPropriedadeFalha = 8,

        /// <summary>
        /// The activate messages use short plain texts, and this failure text does not send the
        /// user to the error log.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AtivarSetorRotaSucesso")]
        [Description("Rota ativada com sucesso!")]
        AtivarSetorRotaSucesso = 9,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AtivarSetorRotaFalha")]
        [Description("Ocorreu um erro ao ativar a rota.")]
        AtivarSetorRotaFalha = 10,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AtivarSetorRotaValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        AtivarSetorRotaValidacaoEntityFalha = 11,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AtivarSetorRotaValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        AtivarSetorRotaValidacaoEntityPropriedadeFalha = 12,

        /// <summary>
        /// The configuration members are numbered with the validation pair first, then failure,
        /// then success (13 to 16), unlike the success-first order of the route operations.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarConfiguracaoValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        SalvarConfiguracaoValidacaoEntityFalha = 13,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarConfiguracaoValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        SalvarConfiguracaoValidacaoEntityPropriedadeFalha = 14,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarConfiguracaoFalha")]
        [Description("Erro ao salvar a configuração do Editor de Rotas, consulte o Elmah.")]
        SalvarConfiguracaoFalha = 15,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarConfiguracaoSucesso")]
        [Description("Configuração salva com sucesso.")]
        SalvarConfiguracaoSucesso = 16,

        /// <summary>
        /// Rename has no member of its own for a name clash. MensagemRotaDescricaoDuplicada is the
        /// separate member whose text covers that case.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/RenomearRotaSucesso")]
        [Description("Rota renomeada com sucesso.")]
        RenomearRotaSucesso = 17,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/RenomearRotaFalha")]
        [Description("Erro ao renomear rota, consulte o Elmah.")]
        RenomearRotaFalha = 18,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/RenomearRotaValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        RenomearRotaValidacaoEntityFalha = 19,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/RenomearRotaValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        RenomearRotaValidacaoEntityPropriedadeFalha = 20,

        /// <summary>
        /// This text has no placeholder and refers to a name that already exists within the same
        /// sector.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/MensagemRotaDescricaoDuplicada")]
        [Description("Ops, neste setor já existe uma rota com esse nome. Tente um nome diferente.")]
        MensagemRotaDescricaoDuplicada = 21,

        /// <summary>
        /// The duplicate members run success, validation header, validation property, then failure
        /// (22 to 25).
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/DuplicarRotaSucesso")]
        [Description("Rota duplicada com sucesso.")]
        DuplicarRotaSucesso = 22,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/DuplicarRotaValidacaoEntityFalha")]
        [Description("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:")]
        DuplicarRotaValidacaoEntityFalha = 23,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/DuplicarRotaValidacaoEntityPropriedadeFalha")]
        [Description("- Propriedade: \"{0}\", Erro: \"{1}\"")]
        DuplicarRotaValidacaoEntityPropriedadeFalha = 24,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/DuplicarRotaFalha")]
        [Description("Erro ao duplicar rota, consulte o Elmah.")]
        DuplicarRotaFalha = 25,

        /// <summary>
        /// These generic save texts take no placeholder, unlike SalvarSetorRotaSucesso, which needs
        /// the route name in {0}.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvoRotaComSucesso")]
        [Description("Rota salva com sucesso!")]
        SalvoRotaComSucesso = 26,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ErroAoSalvarRota")]
        [Description("Erro ao salvar!")]
        ErroAoSalvarRota = 27,

        /// <summary>
        /// Saving is refused unless the route is a clone.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/NaoEPossivelSalvarRotaNaoFoiClonada")]
        [Description("Não é possivel salvar essa rota!")]
        NaoEPossivelSalvarRotaNaoFoiClonada = 28,

        /// <summary>
        /// Only a failure member exists for saving nonconformities. The success text is left to
        /// SalvarInformacoesTrecho.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ErroAoSalvarInconformidades")]
        [Description("Erro ao salvar inconformidades!")]
        ErroAoSalvarInconformidades = 29,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarInformacoesTrecho")]
        [Description("As alterações foram salvas com sucesso!")]
        SalvarInformacoesTrecho = 30,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/RotaClonadaFalha")]
        [Description("Falha ao clonar rota!")]
        RotaClonadaFalha = 31,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/RotaClonadaComSucesso")]
        [Description("Rota clonada com sucesso!")]
        RotaClonadaComSucesso = 32,

        /// <summary>
        /// Sending to geocode has a success and a failure member. Cancelling has only the success
        /// member CanceladoGeocodeComSucesso.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ErroAoEnviarParaGeocode")]
        [Description("Erro ao enviar para geocode!")]
        ErroAoEnviarParaGeocode = 33,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/EnviadoGeocodeComSucesso")]
        [Description("Geocode enviado com sucesso!")]
        EnviadoGeocodeComSucesso = 34,

        /// <summary>
        /// The key path ends in InativarRotaSucesso, not the member name InativarSetorRotaSucesso,
        /// so searching the XML by member name will not find it. The same holds for the error
        /// member below.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/InativarRotaSucesso")]
        [Description("Rota inativada com sucesso!")]
        InativarSetorRotaSucesso = 35,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/InativarRotaErro")]
        [Description("Erro ao inativar a rota!")]
        InativarSetorRotaErro = 36,

        /// <summary>
        /// 999 and 666 fall outside the 1 to 49 sequence, and 37 is skipped. Stored or serialized
        /// values rely on these numbers, so don't renumber them.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/CanceladoGeocodeComSucesso")]
        [Description("Geocode cancelado com sucesso!")]
        CanceladoGeocodeComSucesso = 999,

        /// <summary>
        /// This has the same Description text as SalvarInformacoesTrecho but a different key and
        /// value. Enum.GetValues sorts by value, so 666 and 999 come after 49 whatever their
        /// position here.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/PacmansSalvoComSucesso")]
        [Description("As alterações foram salvas com sucesso!")]
        PacmansSalvoComSucesso = 666,

        /// <summary>
        /// Numbering resumes here after the out-of-range members. C# accepts two members with the
        /// same value and treats them as aliases of one number, so a new member must take a value
        /// no other member uses.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AgendarAtivarSetorRotaSucesso")]
        [Description("Agendamento da ativação da rota realizado com sucesso!")]
        AgendarAtivarSetorRotaSucesso = 38,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/CancelarAgendarAtivarSetorRotaSucesso")]
        [Description("Agendamento da ativação da rota cancelado com sucesso!")]
        CancelarAgendarAtivarSetorRotaSucesso = 39,

        /// <summary>
        /// This member and the next give specific reasons for a refused activation: open
        /// nonconformities, or a clone that is identical to its original. AtivarSetorRotaFalha
        /// stays the general error.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AtivarSetorRotaFalhaInconformidades")]
        [Description("É necessário corrigir todas as inconformidades antes de ativar a rota!")]
        AtivarSetorRotaFalhaInconformidades = 40,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/AtivarSetorRotaClonadaFalha")]
        [Description("Não é possível ativar uma rota clonada idêntica a original.")]
        AtivarSetorRotaClonadaFalha = 41,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/SalvarSetorRotaHorario")]
        [Description("Horários para a rota salvo com sucesso!")]
        SalvarSetorRotaHorario = 42,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ErroSalvarSetorRotaHorario")]
        [Description("Erro ao salvar os horários para a rota!")]
        ErroSalvarSetorRotaHorario = 43,

        /// <summary>
        /// This member pairs with NaoEPossivelSalvarRotaNaoFoiClonada. Both texts point the user
        /// toward cloning, and this one says so explicitly.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/ProibidaPermissaoEditarRota")]
        [Description("Essa ação não é permitida. Para editar, clone a rota.")]
        ProibidaPermissaoEditarRota = 44,

        /// <summary>
        /// This member has its own key, separate from Etapa2ParaEtapa3, since their Description
        /// texts differ.
        /// </summary>
        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/Etapa1ParaEtapa2")]
        [Description("Classifique os trechos da rota para avançar.")]
        Etapa1ParaEtapa2 = 45,

        [ChaveXmlAttribute("/bus_coleta/dominio/editor_rotas/Etapa2ParaEtapa3")]
        [Description("Execute o geocode para continuar.")]
        Etapa2ParaEtapa3 = 46,

        /// <summary>
        /// The last three members have no ChaveXml key, so only their Description text is
        /// available.
        /// </summary>
        [Description("Já existe uma rota clonada para esta rota!")]
        RotaClonadaJaExiste = 47,

        /// <summary>
        /// {0} takes the same prefix that SalvarSetorRotaSucesso uses.
        /// </summary>
        [Description("{0}. Rota importada com sucesso.")]
        ImportacaoRotaSucesso = 48,

        /// <summary>
        /// The last member has no trailing comma, so adding a member after it needs one. Like the
        /// two before it, it has no ChaveXml key.
        /// </summary>
        [Description("Setor não existe na base de dados.")]
        MensagemSetorNaoExistente = 49
    }
}
