/*
 * Groups three enums whose members each pair an explicit integer, starting at 1, with a short code
 * string held in a Description attribute.
 */
using System.ComponentModel;

namespace Dominio.Terminais.Enumeradores
{
    public class Mnemonicos
    {
        public enum Aplicacao
        {
            [Description("APL_TER")]
            Terminais=1

        }

        /// <summary>
        /// The code strings can be reached only through the Description attribute; casting a member
        /// or calling ToString gives its integer or its member name instead.
        /// </summary>
        public enum Tabelas
        {
            /// <summary>TBL_TER</summary>
            [Description("TBL_TER")]
            Terminais=1,

            [Description("TBL_LIN")]
            Linhas = 2,

            [Description("TBL_TAB")]
            Tabelas = 3,

            [Description("TBL_JOR")]
            Jornadas = 4
        }

        public enum CamposLinhas
        {
            [Description("CMP_COD")]
            Codigo = 1,

            [Description("CMP_DES")]
            Descricao = 2,

            [Description("CMP_COD_PAI")]
            CodigoPai = 3
        }
    }
}
