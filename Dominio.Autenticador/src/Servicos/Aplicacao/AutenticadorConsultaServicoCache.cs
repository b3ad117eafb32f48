using Dominio.Autenticador.Enumeradores;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Contratos.Aplicacao;
using System.Security.Cryptography;
using InfraEstrutura.Geral;
using InfraEstrutura;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Servicos.Aplicacao
{
    public partial class AutenticadorConsultaServicoCache : IAutenticadorConsultaServico
    {
        private readonly ICache _cache;

        ///<summary>
        /// Responsável por acesso as informações no cache de memória
        ///</summary>
        ///<param name="cache">Cache de dados<see cref="ICache"/></param>
        public AutenticadorConsultaServicoCache(ICache cache)
        {
            // Partial class; the query members of IAutenticadorConsultaServico live in other parts
            // of it, and this part only holds the cache they read from.
            _cache = cache;
        }

        private object _lock = new object();

        public void Dispose()
        {

        }
    }
}
