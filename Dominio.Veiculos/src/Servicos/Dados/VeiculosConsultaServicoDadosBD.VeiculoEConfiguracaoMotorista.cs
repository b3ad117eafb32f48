/*
 * Reads vehicle, alarm, route-line and driver vertical-table data through the shared _servicoBD
 * data service and shapes it into grid and value objects. CarregarVeiculoComPeriodicos builds one
 * vehicle record in stages: base data, control groups, the latest periodic reading and the open
 * operation. CarregarMotoristaTabelaVertical first turns the company's "APP_SINOTICO_MOTORISTA"
 * app configuration into a key field and return fields, then passes that to the vertical-table
 * loader. When inputs or configuration are missing, the public methods return null or an empty
 * list, though the configuration lookup can still throw from First or ToDictionary.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using ConfiguracaoConsultaTabelaVertical = Dominio.Veiculos.ObjetoValor.ConfiguracaoConsultaTabelaVertical;
using MotoristaTabVert = Dominio.Comum.ObjetoValor.MotoristaTabVert;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Returns null for code 0 or an unknown vehicle. Otherwise it fills in CarregarVeiculo's
        /// result step by step, so later steps use fields set by earlier ones, such as the device
        /// code passed to the periodic lookup.
        /// </summary>
        public VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo)
        {
            if (codigoVeiculo == 0)
                return null;

            var gruposControle = _servicoBD.CarregarTodos<GruposControle>().AsQueryable();
            var gruposVeiculo = _servicoBD.CarregarTodos<GruposControleVeiculos>().AsQueryable();

            VeiculoItemGrid veiculo = CarregarVeiculo(codigoVeiculo);
            if (veiculo == null)
                return null;

            // Control groups come from joining the group definitions to the vehicle-group link
            // table and keeping only this vehicle's links. The property is replaced, not appended
            // to.
            veiculo.GrupoControle = gruposControle.Join(gruposVeiculo, g => g.Codigo, gcv => gcv.CodigoGrupoControle, (g, gcv) => new { g, gcv })
                                                  .Where(h => h.gcv.CodigoVeiculo == veiculo.CodigoVeiculo)
                                                  .Select(h => new GrupoControle
                                                  {
                                                      CodigoGrupoControle = h.g.Codigo,
                                                      CodigoVeiculo = veiculo.CodigoVeiculo,
                                                      DescricaoGrupoControle = h.g.Descricao
                                                  }).ToList();

            VeiculoPeriodico periodico = CarregarUltimoPeriodicoVeiculo(codigoVeiculo, veiculo.CodigoDispositivo);
            if (periodico != null)
                veiculo = Mapper.Map<VeiculoPeriodico, VeiculoItemGrid>(periodico, veiculo);

            // After filtering to one vehicle, the grouping yields at most one value, the highest
            // operation-realized code. For example, rows 10, 12 and 15 give [15].
            var resumo = _servicoBD.CarregarTodos<VeiculosOperacaoRealResumo>()
                                   .AsQueryable().Where(x => x.CodigoVeiculo == codigoVeiculo).GroupBy(x => x.CodigoVeiculo)
                                   .Select(r => new { Codigo = r.Max(x => x.CodigoOperacaoRealizada) }).Select(r => r.Codigo).ToList();

            List<VeiculoOperacaoRealizada> veiculoOperacaoRealizada = new List<VeiculoOperacaoRealizada>();

            if (resumo != null && resumo.Count > 0)
                veiculoOperacaoRealizada = CarregarListaVeiculosOperacoesRealizadas(resumo);

            // An operation counts as active when its end-date text is blank. The first such
            // operation supplies the code and the description.
            var operacaoAtiva = veiculoOperacaoRealizada?.FirstOrDefault(o => string.IsNullOrWhiteSpace(o.DataFim));

            if (operacaoAtiva != null)
            {
                Operacoes operacao = _servicoBD.CarregarPorCodigo<Operacoes>(operacaoAtiva.CodigoOperacao);
                veiculo.CodigoOperacao = operacaoAtiva.CodigoOperacao;
                veiculo.DescricaoOperacao = operacao.Descricao;
            }

            // InfoOperacao is always reset to an empty object, whatever the mapping set before.
            veiculo.InfoOperacao = new LinhaTabelaAtualInfo();

            return veiculo;
        }

        /// <summary>
        /// Counts the company's unread alarm chat groups that have a driver session. Because it
        /// joins rows, a group with two sessions is counted twice and its code appears twice in the
        /// list. Any exception is logged and null is returned.
        /// </summary>
        public AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa)
        {
            try
            {
                var chat = _servicoBD.CarregarTodos<ChatGrupo>().Where(x => x.Lido == "F" && x.Alarme == "T" && x.CodigoEmpresa == codigoEmpresa).AsQueryable();
                var chatMotorista = _servicoBD.CarregarTodos<ChatGrupoSessaoMotorista>();

                var consulta = chat.Join(chatMotorista, c => c.Codigo, s => s.CodigoChatGrupo, (c, s) => c);

                var retorno = new AlarmesPendentes();
                retorno.Quantidade = consulta.Count();
                retorno.ListaCodigoGrupo = consulta.Select(x => x.Codigo).ToList();
                retorno.ContemAlarme = consulta.Any();

                return retorno;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return null;
        }

        public IEnumerable<Contexto.Veiculos.Entidades.Linha> CarregarLinhasPorCodigos(List<int> codigos)
        {
            var especificacao = VeiculosEspecificacao.CarregarLinhasPorCodigos(codigos);

            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        /// <summary>
        /// Returns an empty list, not null, when the company has no driver table configuration, and
        /// logs that at info level.
        /// </summary>
        public IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            var configuracao = CarregarConfiguracaoTabelaVertical(codigoEmpresa, TabelasVerticaisConfiguracao.Motorista);

            if (configuracao != null)
                return CarregarEntidadeTabelaVerticalMotorista(configuracao);

            Logger.Info("Não achou configuração.", TipoInfoLogger.Informacao);

            return new List<MotoristaTabVert>();
        }

        /// <summary>
        /// Returns null when the app configuration is absent, or when no table's identifier equals
        /// the enum's Descricao(). Only the missing app configuration is logged as an error.
        /// </summary>
        private ConfiguracaoConsultaTabelaVertical CarregarConfiguracaoTabelaVertical(int codigoEmpresa, TabelasVerticaisConfiguracao nomeTabela)
        {
            ConfiguracaoApp conf = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo))
                                             .FirstOrDefault(x => x.NomeAplicativo.Equals("APP_SINOTICO_MOTORISTA") && x.CodigoEmpresa == codigoEmpresa);

            try
            {
                var sql = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo))
                                    .Where(x => x.NomeAplicativo.Equals("APP_SINOTICO_MOTORISTA") && x.CodigoEmpresa == codigoEmpresa).AsQueryable().ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            if (conf != null)
            {
                var tabelaRe = conf.ConfiguracaoAppTabela.FirstOrDefault(x => x.Identificador.Equals(nomeTabela.Descricao()));
                if (tabelaRe == null)
                    return null;
                ConfiguracaoConsultaTabelaVertical configuracao = new ConfiguracaoConsultaTabelaVertical()
                {
                    CodigoTabela = tabelaRe.CodigoTabelaVertical,
                };

                // First throws if the table has no key field. ToDictionary below throws if a
                // return-field code repeats. Neither exception is caught here. The key entry maps
                // the field code to its field type.
                var campoChave = tabelaRe.ConfiguracaoAppTabelaCampo.First(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Chave);
                configuracao.CodigosChave[campoChave.CodigoCampoTabelaVertical] = campoChave.TipoCampoTabelaVertical;

                Dictionary<int, int> campos = tabelaRe.ConfiguracaoAppTabelaCampo.Where(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Retorno).ToDictionary(x => x.CodigoCampoTabelaVertical, x => x.TipoCampoTabelaVertical);
                configuracao.CodigosRetorno = campos;

                configuracao.ConfTabela = tabelaRe;

                return configuracao;
            }
            else
            {
                Logger.Error(new Exception("Não achou APP_SINOTICO_MOTORISTA"));
            }

            return null;
        }
    }
}
