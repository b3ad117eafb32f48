/*
 * Implements the authenticator data interface by wrapping another implementation of the same
 * interface and forwarding every call to it unchanged, returning its results as they are. An
 * ICache is received and kept at construction alongside the wrapped service. Dispose is forwarded
 * too, so disposing this wrapper disposes the inner service, which for the database-backed class
 * releases its query service.
 */
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Contratos.Dados;
using Dominio.Autenticador.Modelo.DTO;
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Servicos.Dados
{
    public class AutenticadorConsultaServicoDadosCache : IAutenticadorConsultaServicoDadosBDCache
    {
        private readonly ICache _cache;
        /// <summary>
        /// This inner implementation receives every call and is the only source of data here.
        /// </summary>
        private readonly IAutenticadorConsultaServicoDadosBDCache _servico;

        public AutenticadorConsultaServicoDadosCache(IAutenticadorConsultaServicoDadosBDCache servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        public void Dispose()
        {
            _servico.Dispose();
        }

        public Dictionary<int, List<Contexto.Comum.Entidades.Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            return _servico.CarregarVeiculosPorUsuario(codigoUsuario);
        }

        public List<Contexto.Comum.Entidades.Perfil> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregarPermissoesPorTipoUsuario(codigoTipoUsuario);
        }

        public IEnumerable<Contexto.Comum.Entidades.UsuarioGrupoControle> CarregarGruposControleUsuario(int codigoUsuario)
        {
            return _servico.CarregarGruposControleUsuario(codigoUsuario);
        }

        public IEnumerable<Contexto.Comum.Entidades.UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            return _servico.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
        }

        public IEnumerable<Contexto.Comum.Entidades.EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            // Passes the inner result through, so with the database-backed class this is an empty
            // list.
            return _servico.BuscarEventosLoginParaSumarizacao();
        }

        public IEnumerable<Contexto.Comum.Entidades.EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            return _servico.BuscarEventosLoginSumParaContabilizacao();
        }
    }
}
