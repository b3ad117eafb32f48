/*
 * Record pairing a line's code, description and identifier with a terminal's identifier and
 * description, plus a Selecionado flag.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;

namespace Dominio.Terminais.ObjetoValor
{
    public class LinhaTerminal
    {
        public LinhaTerminal() { }

        /// <summary>
        /// The int code is stored as its string form, so 123 becomes "123", and Selecionado starts
        /// false. The parameterless constructor leaves every property at its default.
        /// </summary>
        public LinhaTerminal(int codigo, string linha, string identificador_linha, string identificador_terminal, string descricao_terminal)
        {
            CodigoLinha = codigo.ToString();
            DescricaoLinha = linha;
            DescricaoTerminal = descricao_terminal;
            IdentificadorLinha = identificador_linha;
            IdentificadorTerminal = identificador_terminal;
            Selecionado = false;
        }

        #region Propriedades
        public string CodigoLinha { get; set; }

        public string DescricaoLinha { get; set; }

        public string IdentificadorLinha { get; set; }

        public string DescricaoTerminal { get; set; }

        public string IdentificadorTerminal { get; set; }

        public bool Selecionado { get; set; }
        #endregion
    }
}
