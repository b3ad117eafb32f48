using Contexto.Comum.Entidades;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Geral;
using Dominio.Comum.Enumeradores;

namespace Dominio.Comum.Contratos.Dados
{
    /// <summary>
    /// Write side of the shared data; persists geocoding results.
    /// </summary>
    public interface IComumComandoServicoDados
    {
        IRespostaComando SalvarGeoCode(Dominio.Comum.Comandos.RevGeoComando revgeo);
    }

    /// <summary>
    /// Data access for shared lookups, cache loading and driver searches in the vertical tables.
    /// </summary>
    public interface IComumConsultaServicoDados : IDisposable
    {
        Endereco ConsultaRevGeo(double lat, double lng);

        IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario);

        LogotipoEmpresa CarregarLogotipoPorEmpresa(int codigoEmpresa);

        /// <summary>
        /// Atualiza cache vertical principal do sistema
        /// </summary>
        void AtualizarCache();

        IEnumerable<Empresa> CarregarEmpresas();

        /// <summary>
        /// Carrega os 3 níveis de Setores na hierarquia. Onde Setor 1 é o mais alto e Setor 3 é o mais baixo na hierarquia 
        /// </summary>
        List<SetorCache> CarregarSetores(int codigoEmpresa);
        List<VeiculoCache> CarregarVeiculos(int codigoEmpresa);
        /// <summary>
        /// Carrega cache dos motoristas.
        /// </summary>
        /// <returns></returns>
        List<MotoristaCache> CarregarMotoristas(int codigoEmpresa);
        List<FlagStatusCache> CarregarFlagStatus();
        List<PeriodosCache> CarregarPeriodos(int codigoEmpresa);
        /// <summary>
        /// Vehicles grouped by operation code for the given user.
        /// </summary>
        Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario);

        /// <summary>
        /// Consulta dados de endereço por endereço completo (rua, avenida, etc...)
        /// </summary>
        Endereco ConsultaGeocode(string endereco);

        /// <summary>
        /// Consulta dados de cidade (latitude, longitude, bounds, cidade, uf, etc...)  
        /// </summary>
        Endereco BuscarCidade(string cidade);

        /// <summary>
        /// Busca a rota entre dois pontos.
        /// </summary>
        object BuscarRota(List<Posicao> pontos);

        /// <summary>
        /// Consulta localizaçao por endereço completo (rua, avenida, etc...)
        /// </summary>
        List<Endereco> ConsultaLocalidade(string endereco);

        /// <summary>
        /// Carrega informações do condutor na tabela vertical
        /// </summary>
        /// <returns></returns>
        IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa);

        /// <summary>
        /// Pesquisa o condutor na tabela vertical
        /// </summary>
        MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha, int? codigoOperacao = null);

        /// <summary>
        /// tabela selects which vertical table is read, such as justificatives or invalidation
        /// justificatives.
        /// </summary>
        List<JustificativaCache> CarregarJustificativas(int codigoEmpresa, TabelasVerticaisConfiguracao tabela);

        /// <summary>
        /// Pesquisa o condutor na tabela vertical
        /// </summary>
        MotoristaTabVert CarregarMotoristaPorMatricula(int codigoEmpresa, string matricula);

        /// <summary>
        /// Pesquisa o condutor na tabela vertical nas configurações da empresa de acordo com a regra
        /// </summary>
        MotoristaTabVert CarregarMotoristaPorRegra(int codigoEmpresa, string valor);

        /// <summary>
        /// Retorna o nivel de acesso desejado
        /// </summary>
        int GetNivelAcesso(int codigoUsuario);
        EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa);

        /// <summary>
        /// Takes no company code.
        /// </summary>
        IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasTempoReal();
    }
}
