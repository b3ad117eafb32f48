/*
 * History kinds 1 to 5 each carry a Description text. Normal shares Criacao's value 1, so it is
 * stored and compared exactly as Criacao and cannot be told apart from it.
 */
using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum TiposHistoricos
    {
        [Description("Criação da RD")]
        Criacao = 1,
        [Description("Edição da RD")]
        Edicao = 2,
        [Description("Exclusão da RD")]
        Exclusao = 3,
        [Description("Homologação da RD")]
        Homologacao = 4,
        [Description("Recuperação da RD original")]
        RecuperarRdOriginal = 5,

        /// <summary>
        /// RD criada pelo reprocessamento, o mesmo que a criação.
        /// </summary>
        [Description("Criação da RD")]
        Normal = Criacao
    }
}
