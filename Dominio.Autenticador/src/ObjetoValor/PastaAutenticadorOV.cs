/*
 * Represents a folder tied to a user code, whose constructor copies its four arguments straight
 * into settable properties.
 */
namespace Dominio.Autenticador.ObjetoValor
{
    public class PastaAutenticadorOV
    {
        public PastaAutenticadorOV(int codigo, int codigoUsuarioAutenticador, int? codigoPastaPai, string descricao)
        {
            this.Codigo = codigo;
            this.CodigoUsuarioAutenticador = codigoUsuarioAutenticador;
            this.CodigoPastaPai = codigoPastaPai;
            this.Descricao = descricao;
        }

        public int Codigo { get; set; }

        public int CodigoUsuarioAutenticador { get; set; }

        /// <summary>
        /// Nullable parent folder code, which the constructor stores exactly as passed, including
        /// null.
        /// </summary>
        public int? CodigoPastaPai { get; set; }

        public string Descricao { get; set; }
    }
}
