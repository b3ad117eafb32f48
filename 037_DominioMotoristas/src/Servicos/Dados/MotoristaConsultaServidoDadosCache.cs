using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Linq.Expressions;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using System.Web.Http.OData.Query;

namespace Dominio.Motoristas.Servicos.Dados
{
    public partial class MotoristaConsultaServidoDadosCache : IMotoristaConsultaServidoDados
    {
        private ICache _cache;
        private IMotoristaConsultaServidoDados _servico;

        /// <summary>
        /// Wraps another query service with a cache; both are injected and owned here only for
        /// disposal of the service.
        /// </summary>
        public MotoristaConsultaServidoDadosCache(ICache cache, IMotoristaConsultaServidoDados sevico)
        {
            _cache = cache;
            _servico = sevico;
        }

        /// <summary>
        /// Disposes the wrapped service but only drops the cache reference, so the shared cache
        /// instance stays alive for other users.
        /// </summary>
        public void Dispose()
        {
            if (_servico != null)
                _servico.Dispose();

            if (_cache != null)
                _cache = null;
        }
    }
}
