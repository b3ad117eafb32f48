/*
 * Carries authenticator user, user and company codes; overloads let the company, or every code, be
 * left out.
 */
using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class VincularUsuarioComando : Comando
    {
        /// <summary>
        /// The parameters shadow the properties, hence the this. qualifiers.
        /// </summary>
        public VincularUsuarioComando(int UsuarioAutenticador, int CodigoUsuario, int EmpresaUsuario)
        {
            this.CodigoUsuario = CodigoUsuario;
            this.EmpresaUsuario = EmpresaUsuario;
            this.UsuarioAutenticador = UsuarioAutenticador;
        }

        /// <summary>
        /// EmpresaUsuario stays 0 with this overload.
        /// </summary>
        public VincularUsuarioComando(int UsuarioAutenticador, int CodigoUsuario)
        {
            this.CodigoUsuario = CodigoUsuario;
            this.UsuarioAutenticador = UsuarioAutenticador;
        }

        /// <summary>
        /// All three codes stay 0 until set.
        /// </summary>
        public VincularUsuarioComando()
        {
        }

        public int UsuarioAutenticador { get; set; }
        public int CodigoUsuario { get; set; }
        public int EmpresaUsuario { get; set; }
    }
}
