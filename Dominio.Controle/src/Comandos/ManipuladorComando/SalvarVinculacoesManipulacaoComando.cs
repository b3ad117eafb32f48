/*
 * Replaces the link (vinculação) configuration of one application. ExecutarComando removes every
 * stored ConfiguracaoAppVinculacao for comando.Aplicacao.Codigo together with its field rows,
 * flushes once, then rebuilds one link per entry in TabelasVinculacao. Each rebuilt link gathers
 * fields from two sides, CamposVinculacaoFilhoDireita tagged "F" and CamposVinculacaoPaiDireita
 * tagged "T" in TipoCampoTabelaPai. Each side picks its own key field, so a link can hold one
 * Chave per side. A final SaveChanges persists the new rows, and the response is always a success
 * with a null Resposta.
 */
using Contexto.Controle.DB;
using Contexto.Controle.Entidades.TasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Comandos;
using Dominio.Controle.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarVinculacoesManipulacaoComando : ManipuladorComandoGenerico<SalvarVinculacoesComando, ContextoControle>
    {
		/// <summary>
		/// As with the tables handler, the base gets the transactional flag Sim and Serializable
		/// isolation for the whole remove-and-rebuild sequence.
		/// </summary>
		public SalvarVinculacoesManipulacaoComando(IContextoComandoDominio<ContextoControle> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarVinculacoesComando comando)
        {
            var config = Repositorio.CarregarPorEspecificacoes<ConfiguracaoAppVinculacao>(Dominio.Controle.Especificacao.ControleEspecificacao.CarregarConfiguracaoVinculacaoPorAplicacao(comando.Aplicacao.Codigo));

            if (config != null)
            {
                config.ToList().ForEach(tab => {
                    // Field rows of each stored link are looked up by the link's Codigo and marked
                    // for removal ahead of the link itself.
                    var scriptCampos = Repositorio.CarregarPorEspecificacoes<ConfiguracaoAppVinculacaoCampo>(Dominio.Controle.Especificacao.ControleEspecificacao.CarregarCamposPorVinculacao(tab.Codigo)).ToList();

                    if (scriptCampos != null)
                    {
                        scriptCampos.ForEach(campo =>
                        {
                            Repositorio.Remover(campo);
                        });
                    }

                    Repositorio.Remover(tab);
                });
            }

            // A single flush for all removals happens here, after every link and field is marked
            // and before any replacement is added, so old rows are gone before new ones are
            // inserted.
            Repositorio.SaveChanges();

            comando.Aplicacao.TabelasVinculacao.ToList().ForEach(vinculacao => {
                var configVinculacao = new ConfiguracaoAppVinculacao
                {
                    CodigoConfiguracaoApp = comando.Aplicacao.Codigo,
                    CodigoVinculacaoTabelas = vinculacao.CodigoVinculacaoTabelas,
                    Descricao = vinculacao.Descricao,
                    Identificador = vinculacao.Identificador
                };

                // The field collection is created before either side is checked. A link whose two
                // field lists are both null is still saved, with an empty collection rather than a
                // null one.
                configVinculacao.ConfiguracaoAppVinculacaoCampo = new List<ConfiguracaoAppVinculacaoCampo>();
                if (vinculacao.CamposVinculacaoFilhoDireita != null)
                {
                    Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo valorExclusivo = new Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo();

                    // The child side picks its key by the same order as the tables handler:
                    // Exclusivo "T", then CodigoCampoTipo 2, then the first field. An empty list
                    // yields null here but builds no fields.
                    IList<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> searchEx = vinculacao.CamposVinculacaoFilhoDireita.Where(a=> a.Exclusivo == "T").ToList();
                    if (searchEx.Count() > 0)
                        valorExclusivo = searchEx.FirstOrDefault();
                    else
                    {                        
                        IList<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> searchPK = vinculacao.CamposVinculacaoFilhoDireita.Where(a=> a.CodigoCampoTipo == 2).ToList();
                        if (searchPK.Count > 0)
                            valorExclusivo = searchPK.FirstOrDefault();
                        else
                            valorExclusivo = vinculacao.CamposVinculacaoFilhoDireita.FirstOrDefault();
                    }

                    vinculacao.CamposVinculacaoFilhoDireita.ToList().ForEach(v =>
                    {
                        var campo = new ConfiguracaoAppVinculacaoCampo
                        {
                            CodigoCampoTabelaVertical = v.Codigo,
                            Identificador = v.Identificador,
                            TipoCampoChaveRetorno = (valorExclusivo.Codigo == v.Codigo ? (int)TipoCampoChaveRetorno.Chave : (int)TipoCampoChaveRetorno.Retorno),
                            TipoCampoTabelaPai = "F",
                            TipoCampoTabelaVertical = v.CodigoCampoTipo
                        };
                        configVinculacao.ConfiguracaoAppVinculacaoCampo.Add(campo);
                    });
                }

                if (vinculacao.CamposVinculacaoPaiDireita != null)
                {
                    // The parent side runs its own key selection, independent of the child side.
                    // Example: child fields C1(Exclusivo "T"), C2 and parent fields P1(tipo 2), P2
                    // give Chave to C1 and P1.
                    Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo valorExclusivo = new Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo();

                    IList<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> searchEx = vinculacao.CamposVinculacaoPaiDireita.Where(a => a.Exclusivo == "T").ToList();
                    if (searchEx.Count() > 0)
                        valorExclusivo = searchEx.FirstOrDefault();
                    else
                    {
                        IList<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> searchPK = vinculacao.CamposVinculacaoPaiDireita.Where(a => a.CodigoCampoTipo == 2).ToList();
                        if (searchPK.Count > 0)
                            valorExclusivo = searchPK.FirstOrDefault();
                        else
                            valorExclusivo = vinculacao.CamposVinculacaoPaiDireita.FirstOrDefault();
                    }

                    vinculacao.CamposVinculacaoPaiDireita.ToList().ForEach(v =>
                    {
                        var campo = new ConfiguracaoAppVinculacaoCampo
                        {
                            CodigoCampoTabelaVertical = v.Codigo,
                            Identificador = v.Identificador,
                            TipoCampoChaveRetorno = (v.Codigo == valorExclusivo.Codigo ? (int)TipoCampoChaveRetorno.Chave : (int)TipoCampoChaveRetorno.Retorno),
                            TipoCampoTabelaPai = "T",
                            TipoCampoTabelaVertical = v.CodigoCampoTipo
                        };
                        configVinculacao.ConfiguracaoAppVinculacaoCampo.Add(campo);
                    });
                }

                Repositorio.Adicionar(configVinculacao);
            });

            // Persists all the new links and their field rows added in the loop above.
            Repositorio.SaveChanges();

            return new RespostaComandoGenerico<ConfiguracaoAppVinculacao>
            {
                Resposta = null,
                IsSucesso = true
            };
        }
    }
}
