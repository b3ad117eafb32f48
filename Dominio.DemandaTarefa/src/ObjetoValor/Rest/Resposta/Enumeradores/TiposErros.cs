/*
 * Lists the REST response errors, each with the message text to send in its Description. The
 * members at the end reuse earlier numbers under other names, so several names share one value and
 * one message.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores
{
    using System.ComponentModel;

    public enum TiposErros
    {
        [Description("Não autorizado! Há algum problema com seu token de sessão?")]
        Unauthorized = 1,

        [Description("O valor para ifmodifiedsince não encontrou nenhuma modificação na base!")]
        NadaEncontradoParaIfModifiedSince = 2,

        [Description("O valor informado para ifmodifiedsince não está no formato correto!")]
        IfModifiedSinceMalFormado = 3,

        /// <summary>
        /// The descriptions for 4 to 7 hold a {0} slot that needs one format argument; the others
        /// are complete messages.
        /// </summary>
        [Description("Erro inexperado no servidor para a excecao [{0}]!")]
        ErroInternoComMensagem = 4,

        [Description("Erro de leitura Imagem [{0}] sem apontamento")]
        ErroLeituraImagem = 5,

        [Description("Erro na leitura do MultipartRelated: [{0}]")]
        ErroLeituraMultipartRelated = 6,

        [Description("Erro ao gravar images no path: [{0}]")]
        ErroGravarImagesPath = 7,

        /// <summary>
        /// Numbering skips from 7 to 9, so casting 8 gives a TiposErros value with no name.
        /// </summary>
        [Description("Faltou o parametro de versão aqui meu jovem!")]
        EsperadoParametroVersao = 9,

        [Description("Você já está com a última versão instalada!")]
        VersaoAtualizada = 10,

        [Description("Falha ao receber fotos!")]
        FalhaReceberFotos = 11,

        // Nomes com que os controladores do FiscolApp (v2) chamam os mesmos erros.
        [Description("Não autorizado! Há algum problema com seu token de sessão?")]
        UsuarioNaoAutenticado = Unauthorized,

        /// <summary>
        /// An alias is the same value as its target, so FalhaAutenticacao == Unauthorized, and
        /// ToString on either may return any name sharing that number.
        /// </summary>
        [Description("Não autorizado! Há algum problema com seu token de sessão?")]
        FalhaAutenticacao = Unauthorized,

        [Description("O valor para ifmodifiedsince não encontrou nenhuma modificação na base!")]
        AusenciaNovasInformacoes = NadaEncontradoParaIfModifiedSince,

        [Description("Erro inexperado no servidor para a excecao [{0}]!")]
        ProblemaServidor = ErroInternoComMensagem,
    }
}
