/*
 * Client-side query gateway for the convocation board. Each method puts its parameters into a
 * name-to-text dictionary, or passes a filter or specification instead. It then reads the reply
 * through the injected IClienteGenerico from a route under "QuadroConvocacoes/Consulta/". The same
 * client serves every call until Dispose releases it.
 */
using System;
using Dominio.Motoristas.Contratos.Aplicacao;
using Dominio.Motoristas.Especificacao;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura;
using Dominio.Comum.ObjetoValor;
using Contexto.Motoristas.Entidades;

namespace Dominio.Motoristas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class MotoristaConsultaServico : IMotoristaConsultaServico
    {
        private readonly IClienteGenerico _client;

        public MotoristaConsultaServico(IClienteGenerico client)
        {
            _client = client;
        }

        public IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigoUsuario)
        {
            var argumentos = new Dictionary<string, string>();
            argumentos["codigoEmpresa"] = codigoEmpresa.ToString();
            // This key is sent in lower case as "codigousuario", while "codigoEmpresa" keeps its
            // capital.
            argumentos["codigousuario"] = codigoUsuario.ToString();

            return _client.GetListaObjeto<ConvocacaoMotoristaOV>("QuadroConvocacoes/Consulta/CarregarConvocacoes", argumentos);
        }

        public IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa)
        {
            var argumentos = new Dictionary<string, string>();
            argumentos["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<ItemSelecionavel>("QuadroConvocacoes/Consulta/CarregarTiposAlarmesMotorista", argumentos);
        }

        public void Dispose()
        {
            // The cast requires the client implementation to be IDisposable, or it throws
            // InvalidCastException. The field is readonly and is not cleared, so a second call
            // disposes the client again.
            if (_client != null)
                ((IDisposable)_client).Dispose();
        }


        public ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa)
        {
            var argumentos = new Dictionary<string, string>();
            argumentos["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetObject<ConfiguracaoConvocacao>("QuadroConvocacoes/Consulta/CarregarConfiguracaoConvocacao", argumentos);
        }

        public IEnumerable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(int codigoEmpresa)
        {
            // Here the criteria travel as the query produced by the specification's Satisfeita,
            // not as a dictionary.
            var especificacao = MotoristaEspecificacao.CarregarConfiguracaoConvocacaoPorEmpresa(codigoEmpresa);
            return _client.GetQuery<ConfiguracaoConvocacao>("QuadroConvocacoes/Consulta/CarregarConfiguracoesConvocacao", especificacao.Satisfeita());
        }

        public ConvocacaoMotoristaOV GerarRelatorio(int codigoConvocacao, int codigoEmpresa)
        {
            var argumentos = new Dictionary<string, string>();
            argumentos["codigoConvocacao"] = codigoConvocacao.ToString();
            argumentos["codigoEmpresa"] = codigoEmpresa.ToString();

            // There is no separate report route: the single-convocation route supplies the object.
            return _client.GetObject<ConvocacaoMotoristaOV>("QuadroConvocacoes/Consulta/CarregarConvocacao", argumentos);
        }

        public GeralFiltroConvocacao CarregarConvocacoesFiltro(FiltroConvocacao filtro)
        {
            // The filter object itself is passed as the argument. The reply is first read as
            // FiltroConvocacao and then converted with JsonToObject into GeralFiltroConvocacao.
            var argumentos = _client.GetObject<FiltroConvocacao>("QuadroConvocacoes/Consulta/CarregarConvocacoesFiltro", filtro);

            return argumentos.JsonToObject<GeralFiltroConvocacao>();
        }

        public IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao)
        {
            var argumentos = new Dictionary<string, string>();
            argumentos["codigoConvocacao"] = codigoConvocacao.ToString();

            return _client.GetListaObjeto<AlarmesConvocacaoOV>("QuadroConvocacoes/Consulta/CarregarAlarmesConvocacao", argumentos);
        }

        public IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao)
        {
            var argumentos = new Dictionary<string, string>();
            argumentos["codigoConvocacao"] = codigoConvocacao.ToString();

            return _client.GetListaObjeto<AnexoConvocacao>("QuadroConvocacoes/Consulta/CarregarAnexosConvocacao", argumentos);
        }

        
    }
}
