/*
 * Lists turn instructions for route segments and adds extra names that share the values of the
 * base instructions. The enum has no access modifier, so it is internal to its assembly.
 */
using System.ComponentModel;

namespace Dominio.EditorRotas.Enumeradores
{
    /// <summary>
    /// Turn instructions for route segments, numbered 1 to 10, ending with FimRota.
    /// </summary>
    enum EnumRotasTrechosInstrucoes
    {
        /// <summary>
        /// Values start at 1, so default(EnumRotasTrechosInstrucoes), which is 0, has no named
        /// member.
        /// </summary>
        [Description("Siga em frente")]
        SigaEmFrente = 1,
        [Description("Vire à direita")]
        VireDireita = 2,
        [Description("Vire à esquerda")]
        VireEsquerda = 3,
        [Description("Curva leve à direita")]
        CurvaLeveDireita = 4,
        [Description("Curva leve à esquerda")]
        CurvaLeveEsquerda = 5,
        [Description("Curva acentuada à direita")]
        CurvaAcentuadaDireita = 6,
        [Description("Curva acentuada à esquerda")]
        CurvaAcentuadaEsquerda = 7,
        [Description("Retorno à direita")]
        RetornoDireita = 8,
        [Description("Retorno à esquerda")]
        RetornoEsquerda = 9,
        [Description("Fim da Rota")]
        FimRota = 10,

        // Nomes com que a clonagem de rotas classifica a curva em cada ponto.
        [Description("Curva leve à direita")]
        SigaLevementeADireita = CurvaLeveDireita,
        [Description("Curva leve à esquerda")]
        SigaLevementeAEsquerda = CurvaLeveEsquerda,
        /// <summary>
        /// Each alias repeats the Description of the member it equals. When a value is turned back
        /// into a name through ToString or GetName, .NET does not fix which alias is returned, so
        /// compare values rather than names. The matching texts keep the shown description the same
        /// either way.
        /// </summary>
        [Description("Curva leve à direita")]
        SigaDiagonalDireita = CurvaLeveDireita,
        [Description("Curva leve à esquerda")]
        SigaDiagonalEsquerda = CurvaLeveEsquerda,
        [Description("Vire à direita")]
        VireADireita = VireDireita,
        [Description("Vire à esquerda")]
        VireAEsquerda = VireEsquerda,
        [Description("Curva acentuada à direita")]
        VireAcentuadamenteADireita = CurvaAcentuadaDireita,
        [Description("Curva acentuada à esquerda")]
        VireAcentuadamenteAEsquerda = CurvaAcentuadaEsquerda,
    }
}
