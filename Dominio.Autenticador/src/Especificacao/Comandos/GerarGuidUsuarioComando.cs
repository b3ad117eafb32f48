/*
 * Carries user and company codes, plus a Guid slot that the constructor leaves empty.
 */
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    /// <summary>
    /// Comando para gerar GUID para usuário
    /// </summary>
    public class GerarGuidUsuarioComando : Comando
    {
        public GerarGuidUsuarioComando(int codigoUsuario, int codigoEmpresa)
        {
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
        }

        public int CodigoUsuario { get; set; }

        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Not set by the constructor; stays null until assigned.
        /// </summary>
        public string Guid { get; set; }
    }
}
