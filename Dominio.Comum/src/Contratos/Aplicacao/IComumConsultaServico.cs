using Contexto.Comum.Entidades;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;

namespace Dominio.Comum.Contratos.Aplicacao
{
    /// <summary>
    /// Shared lookups for addresses, routes, drivers, periods, permissions and company map
    /// settings.
    /// </summary>
    public interface IComumConsultaServico : IDisposable
    {
        /// <summary>
        /// Reverse geocoding: turns a coordinate into an address.
        /// </summary>
        Endereco ConsultaRevGeo(double lat, double lng);
        IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario);
        LogotipoEmpresa CarregarLogoPorEmpresa(int codigoEmpresa);
        IEnumerable<PeriodosCache> CarregarPeriodos(int codigoEmpresa);
        /// <summary>
        /// Vehicles grouped by operation code for the given user.
        /// </summary>
        Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario);

        /// <summary>
        /// Consulta dados de endereço por endereço completo (rua, avenida, etc...)
        /// </summary>
        Endereco PesquisarEndereco(string endereco);

        /// <summary>
        /// Consulta dados de cidade (latitude, longitude, etc...)  
        /// </summary>
        Endereco BuscarCidade(string cidade);

        IEnumerable<MotoristaCache> CarregarMotoristas(int codigoEmpresa);

        /// <summary>
        /// Busca a rota entre dois pontos.
        /// </summary>
        object BuscarRota(List<Posicao> pontos);

        /// <summary>
        /// Consulta localizaçao por endereço completo (rua, avenida, etc...)
        /// </summary>
        IEnumerable<Endereco> ConsultaLocalidade(string endereco);

        /// <summary>
        /// Retorna o nivel de acesso desejado
        /// </summary>
        int GetNivelAcesso(int CodigoUsuario);
        /// <summary>
        /// Map settings for one company.
        /// </summary>
        EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa);
    }
}
