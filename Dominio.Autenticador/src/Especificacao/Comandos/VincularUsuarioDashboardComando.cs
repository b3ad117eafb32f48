/*
 * Pairs a user code with a dashboard user code and a Senha string, stored as given without
 * hashing.
 */
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class VincularUsuarioDashboardComando : Comando
    {
        public VincularUsuarioDashboardComando(int CodigoUsuario, int CodigoUsuarioDashboard, string Senha)
        {
            this.CodigoUsuario = CodigoUsuario;
            this.CodigoUsuarioDashboard = CodigoUsuarioDashboard;
            this.Senha = Senha;
        }

        /// <summary>
        /// Lets all three values be filled through the setters; the codes start at 0 and Senha at
        /// null.
        /// </summary>
        public VincularUsuarioDashboardComando()
        {
        }

        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioDashboard { get; set; }
        public string Senha { get; set; }
    }
}
