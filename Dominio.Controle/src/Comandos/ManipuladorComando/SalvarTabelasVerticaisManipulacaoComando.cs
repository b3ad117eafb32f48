/*
 * Replaces the vertical-table configuration of one application inside a single command.
 * ExecutarComando first loads every ConfiguracaoAppTabela stored for comando.Aplicacao.Codigo and
 * removes each one's field rows before removing the table row itself. It then rebuilds one
 * ConfiguracaoAppTabela per entry in TabelasAplicacao, copying that entry's fields. In each table,
 * exactly one field is marked Chave and the rest Retorno. All work goes through the base class's
 * Repositorio, and the result is always a success response with a null Resposta.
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
    public class SalvarTabelasVerticaisManipulacaoComando : ManipuladorComandoGenerico<SalvarTabelasVerticaisComando, ContextoControle>
    {
        /// <summary>
        /// The base receives the transaction flag Sim and the System.Transactions Serializable
        /// isolation level, so the delete-then-rebuild below is meant to run as one serializable
        /// unit.
        /// </summary>
        public SalvarTabelasVerticaisManipulacaoComando(IContextoComandoDominio<ContextoControle> contexto) : base (contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarTabelasVerticaisComando comando)
        {
            var config = Repositorio.CarregarPorEspecificacoes<ConfiguracaoAppTabela>(Dominio.Controle.Especificacao.ControleEspecificacao.CarregarTabelasVerticaisPorAppTabela(comando.Aplicacao.Codigo));

            if (config != null)
            {
                config.ToList().ForEach(tab => {
                    // Field rows are loaded separately for each stored table by its Codigo,
                    // because they must be removed before their parent table row.
                    var scriptCampos = Repositorio.CarregarPorEspecificacoes<ConfiguracaoAppTabelaCampo>(Dominio.Controle.Especificacao.ControleEspecificacao.CarregarCamposPorTabela(tab.Codigo)).ToList();

                    if (scriptCampos != null)
                    {
                        scriptCampos.ForEach(campo =>
                        {
                            Repositorio.Remover(campo);
                        });

                        // Flushes the field removals for this table before its parent row is
                        // marked for removal, so child rows are deleted first.
                        Repositorio.SaveChanges();
                    }

                    Repositorio.Remover(tab);
                });
            }                    

            comando.Aplicacao.TabelasAplicacao.ToList().ForEach(tabela => {
                var configTabela = new ConfiguracaoAppTabela
                {
                    CodigoConfiguracaoApp = comando.Aplicacao.Codigo,
                    CodigoTabelaVertical = tabela.CodigoTabelaVertical,
                    Descricao = tabela.Descricao,
                    Identificador = tabela.Identificador
                };

                // When the field list is null, the table is still added, but with no field rows.
                if (tabela.CamposTabelaConfiguracao != null)
                {
                    Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo valorExclusivo = new Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo();

                    // Key selection order: first a field whose Exclusivo is "T", else the first
                    // with CodigoCampoTipo 2, else the first field. Example: A(tipo 2),
                    // B(Exclusivo "T") gives B; A(tipo 1), B(tipo 2) gives B; A(tipo 1), B(tipo 3)
                    // gives A.
                    IList<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> searchEx = tabela.CamposTabelaConfiguracao.Where(a => a.Exclusivo == "T").ToList();
                    if (searchEx.Count() > 0)
                        valorExclusivo = searchEx.FirstOrDefault();
                    else
                    {
                        IList<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> searchPK = tabela.CamposTabelaConfiguracao.Where(a => a.CodigoCampoTipo == 2).ToList();
                        if (searchPK.Count > 0)
                            valorExclusivo = searchPK.FirstOrDefault();
                        else
                            valorExclusivo = tabela.CamposTabelaConfiguracao.FirstOrDefault();
                    }

                    configTabela.ConfiguracaoAppTabelaCampo = new List<ConfiguracaoAppTabelaCampo>();
                    tabela.CamposTabelaConfiguracao.ToList().ForEach(x => {
                        var campo = new ConfiguracaoAppTabelaCampo
                        {
                            CodigoConfiguracaoAppTabela = tabela.Codigo,
                            CodigoCampoTabelaVertical = x.Codigo,
                            Identificador = x.Identificador,
                            TipoCampoChaveRetorno = (x.Codigo == valorExclusivo.Codigo ? (int)TipoCampoChaveRetorno.Chave : (int)TipoCampoChaveRetorno.Retorno),
                            TipoCampoTabelaVertical = x.CodigoCampoTipo
                        };
                        configTabela.ConfiguracaoAppTabelaCampo.Add(campo);
                    });
                }

                Repositorio.Adicionar(configTabela);
            });            

            return new RespostaComandoGenerico<ConfiguracaoAppTabela>
            {
                Resposta = null,
                IsSucesso = true
            };
        }
    }
}
