/*
 * Saves which location tool is visible for a whole company, on the configuration row whose user
 * code is null. An existing row has only FerramentaVisivelLocalizacao changed. Otherwise a new row
 * is added with fixed starting values for the stopped-time and last-position settings. Like the
 * marker handler, it asks the base for a Serializable transaction and, whenever it returns,
 * reports success with the entity.
 */
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Especificacao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.SetoresShape.Comandos.ManipuladorComando
{
    #region Comando
    [ActiveClassUnityCommandHandler]
    public class FerramenasVisiveisManipulacaoComando : ManipuladorComandoGenerico<FerramenasVisiveisComando, ContextoSetoresShape>
    {
        #region Construtores

        public FerramenasVisiveisManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoSetoresShape> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion

        #region Métodos

        #region Comando

        public override InfraEstrutura.Geral.CQRS.Comando.IRespostaComando ExecutarComando(FerramenasVisiveisComando comando)
        {
            //buscar configuração da empresa
            UsuarioConfiguracao usuarioConfiguracao = Repositorio.CarregarPorEspecificacoes<UsuarioConfiguracao>(SetoresShapeEspecificacao.CarregarConfiguracaoEmpresa(comando.CodigoEmpresa)).FirstOrDefault();
            //atualizar
            if (usuarioConfiguracao != null)
            {
                // Only the tool field changes here; the row's stopped-time and last-position
                // values are kept.
                usuarioConfiguracao.FerramentaVisivelLocalizacao = comando.FerramentoLocalizacao;
                Repositorio.Atualizar(usuarioConfiguracao);
            }
            else
            {
                // CodigoUsuario is left unset, so the new row matches CarregarConfiguracaoEmpresa,
                // the null-user filter used above. Times are stored as DateTime on the default
                // date 0001-01-01: TempoVeiculoParadoAcima becomes 00:10 and
                // TempoVeiculoParadoApartir becomes 00:30. Both last-position bounds start at 0.
                usuarioConfiguracao = Repositorio.Adicionar(new UsuarioConfiguracao()
                {
                    CodigoEmpresa = comando.CodigoEmpresa,
                    FerramentaVisivelLocalizacao = comando.FerramentoLocalizacao,
                    TempoVeiculoParadoAcima = new DateTime() + new TimeSpan(0, 10, 00),
                    TempoVeiculoParadoApartir = new DateTime() + new TimeSpan(0, 30, 0),
                    UltimasPosicoesVisiveisAte = 0,
                    UltimasPosicoesVisiveisDe = 0

                });
            }
            //msg
            return new RespostaComandoGenerico<UsuarioConfiguracao>() { IsSucesso = true, Resposta = usuarioConfiguracao };
        }

        #endregion

        #endregion
    }
    #endregion
}
