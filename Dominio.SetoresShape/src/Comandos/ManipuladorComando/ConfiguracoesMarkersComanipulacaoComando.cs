/*
 * Inserts or updates the configuration row for one user in one company, using the two marker
 * limits from ConfiguracoesMarkersComando. The base is asked for a transaction at Serializable
 * isolation when this handler is built. Whenever it returns, the response reports success and
 * carries the saved entity from either branch.
 */
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Especificacao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq;
using System.Transactions;

namespace Dominio.SetoresShape.Comandos.ManipuladorComando
{
    #region Comando
    [ActiveClassUnityCommandHandler]
    public class ConfiguracoesMarkersComanipulacaoComando : ManipuladorComandoGenerico<ConfiguracoesMarkersComando, ContextoSetoresShape>
    {
        #region Construtores

        public ConfiguracoesMarkersComanipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetoresShape> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion

        #region Métodos

        #region Comando

        public override InfraEstrutura.Geral.CQRS.Comando.IRespostaComando ExecutarComando(ConfiguracoesMarkersComando comando)
        {
            // Matches on both company and user. If several rows match, only the first is edited
            // and the rest are left alone.
            UsuarioConfiguracao usuarioConfiguracao = Repositorio.CarregarPorEspecificacoes<UsuarioConfiguracao>(SetoresShapeEspecificacao.CarregarUsuarioConfiguracaoMarkers(comando.CodigoEmpresa, comando.CodigoUsuario)).FirstOrDefault();

            if (usuarioConfiguracao != null)
            {
                // Only the two limit columns change on an existing row; every other setting on it
                // is kept.
                usuarioConfiguracao.LimiteAgrupamentoVeiculo = comando.Agrupamento;
                usuarioConfiguracao.LimiteDeslizeVeiculo = comando.Deslize;

                Repositorio.Atualizar(usuarioConfiguracao);
            }
            else
            {
                // With no row yet, a new one is built from the command, and the value Adicionar
                // returns becomes the response. Only user, company and the two limits are set
                // here, so every other column keeps its default.
                usuarioConfiguracao = Repositorio.Adicionar(new UsuarioConfiguracao()
                {
                    CodigoEmpresa = comando.CodigoEmpresa,
                    CodigoUsuario = comando.CodigoUsuario,
                    LimiteAgrupamentoVeiculo = comando.Agrupamento,
                    LimiteDeslizeVeiculo = comando.Deslize
                });
            }


            return new RespostaComandoGenerico<UsuarioConfiguracao>() { IsSucesso = true, Resposta = usuarioConfiguracao };
        }

        #endregion

        #endregion
    }
    #endregion
}
