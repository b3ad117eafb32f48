/*
 * Loads drivers, bus lines, a vehicle type, recent tracking history, justifications and references
 * through the shared _servicoBD. Drivers are rebuilt from generic rows: key rows and value rows
 * are loaded separately, then joined on CodigoGrupo, and each value's CodigoCampo is mapped to a
 * driver property through the table's field configuration. Justifications first look up the
 * company's link configuration for the SinoticoVeiculos application, once per link kind, and then
 * run a single query for both kinds. History ordering switches between GMT and local timestamps
 * according to an app setting that is read on every call.
 */
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Entidades;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using ConfiguracaoConsultaTabelaVertical = Dominio.Veiculos.ObjetoValor.ConfiguracaoConsultaTabelaVertical;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        #region Métodos Privados

        /// <summary>
        /// Builds one MotoristaTabVert per key row. Any exception is logged and swallowed, so the
        /// caller gets the drivers built up to that point, which may be none, instead of an error.
        /// </summary>
        private IEnumerable<MotoristaTabVert> CarregarEntidadeTabelaVerticalMotorista(ConfiguracaoConsultaTabelaVertical configuracao)
        {
            var listaMotoristaTabVert = new List<MotoristaTabVert>();

            try
            {
                // Copies the key codes into CodigosRetorno so that the value query also returns
                // the key fields. This changes the caller's configuration object, and codes
                // already present are skipped because Add would throw on a duplicate key.
                foreach (var key in configuracao.CodigosChave)
                    if (!configuracao.CodigosRetorno.ContainsKey(key.Key))
                        configuracao.CodigosRetorno.Add(key.Key, key.Value);

                // Only the first key code drives the key query. An empty CodigosChave makes
                // First() throw, which ends in the catch and returns an empty list.
                var listaChaves = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(VeiculosEspecificacao.CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosChave.First().Key)).ToList();

                var listaRetorno = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(VeiculosEspecificacao.CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, (from c in configuracao.CodigosRetorno
                                                                                                                                                                                             select c.Key).ToArray())).ToList();

                // A key row with no matching value rows still yields a driver whose fields all
                // keep their defaults.
                foreach (var chave in listaChaves)
                {
                    var motorista = new MotoristaTabVert();

                    // Scans the whole value list for each key, so the work grows with keys times
                    // values.
                    var valores = listaRetorno.Where(x => x.CodigoGrupo == chave.CodigoGrupo);

                    foreach (var valor in valores)
                    {
                        // A value whose field code has no configuration gives null here, and the
                        // Identificador access below then throws. The catch stops the whole load,
                        // so only the drivers already added are returned.
                        var confCampo = configuracao.ConfTabela.ConfiguracaoAppTabelaCampo.FirstOrDefault(x => x.CodigoCampoTabelaVertical == valor.CodigoCampo);
                        // Compares the field identifier with each TabVerMotoristaCampos
                        // description in turn. Identifiers that match none are ignored, and when
                        // two values map to the same property, the later one wins.
                        if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Apagado.Descricao()))
                        {
                            motorista.Apagado = valor.ValorString;
                        }
                        else if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Status.Descricao()))
                        {
                            motorista.Status = valor.ValorString;
                        }
                        else if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Nome.Descricao()))
                        {
                            motorista.Nome = valor.ValorString;
                        }
                        else if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Minerado.Descricao()))
                        {
                            motorista.Minerado = valor.ValorString;
                        }
                        else if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Matricula.Descricao()))
                        {
                            motorista.Matricula = valor.ValorString;
                        }
                        else if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Rfid.Descricao()))
                        {
                            motorista.Rfid = valor.ValorString;
                        }
                        else if (confCampo.Identificador.Equals(TabVerMotoristaCampos.Cracha.Descricao()))
                        {
                            motorista.Cracha = valor.ValorString;
                        }
                    }

                    listaMotoristaTabVert.Add(motorista);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return listaMotoristaTabVert;
        }

        #endregion Métodos Privados

        #region Métodos Públicos

        /// <summary>
        /// Filters by the company specification and projects only the listed columns before ToList
        /// materializes them. The final Select is deferred, so every enumeration of the result
        /// creates fresh Linha instances.
        /// </summary>
        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            var espec = VeiculosEspecificacao.CarregarLinhas(codigoEmpresa);

            var query = _servicoBD.CarregarTodos<Linha>().AsQueryable().Where(espec.Satisfeita());

            var lista = query.Select(r => new
            {
                r.Codigo,
                r.Apagado,
                r.Identificador,
                r.Descricao,
                r.VigenciaDe,
                r.VigenciaAte,
                r.DataUltimaAlteracao,
                r.Ativo,
                r.CriarItinerarioAutomatico,
                r.CriarPontoOnibusAutomatico,
                r.HomologarPontoOnibusAutomatico
            }).ToList();
            return lista.Select(r => new Linha
            {
                Codigo = r.Codigo,
                Apagado = r.Apagado,
                Identificador = r.Identificador,
                Descricao = r.Descricao,
                VigenciaDe = r.VigenciaDe,
                VigenciaAte = r.VigenciaAte,
                DataUltimaAlteracao = r.DataUltimaAlteracao,
                Ativo = r.Ativo,
                CriarItinerarioAutomatico = r.CriarItinerarioAutomatico,
                CriarPontoOnibusAutomatico = r.CriarPontoOnibusAutomatico,
                HomologarPontoOnibusAutomatico = r.HomologarPontoOnibusAutomatico
            });
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            return _servicoBD.CarregarPorCodigo<TipoVeiculo>(codigoTipoVeiculo);
        }

        /// <summary>
        /// Takes the newest quantidade rows for the vehicle and returns them oldest first. For
        /// example, with rows at 10:00, 10:05 and 10:10 and quantidade 2, Take keeps 10:10 and
        /// 10:05, and the result is 10:05 then 10:10.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            var historicos = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();

            bool usarGMT;
            // When the setting is missing or is not a boolean, TryParse leaves usarGMT false, so
            // local DataHora ordering is used.
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGMT);

            if (usarGMT)
            {
                var resultado = historicos.Where(v => v.CodigoVeiculo == codigoVeiculo).OrderByDescending(v => v.DataHoraGMT).Take(quantidade);
                return resultado.OrderBy(rh => rh.DataHoraGMT); 
            }
            else
            {
                var resultado = historicos.Where(v => v.CodigoVeiculo == codigoVeiculo).OrderByDescending(v => v.DataHora).Take(quantidade);
                return resultado.OrderBy(rh => rh.DataHora);
            }
        }

        /// <summary>
        /// Each link kind that has no configuration is logged as a warning and gets an empty list
        /// in the result. If both are missing, the query still runs with an empty code list.
        /// </summary>
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            List<int> codigosVinculacao = new List<int>();
            var just = CarregarConfiguracaoVinculacao(codigoEmpresa, Vinculacoes.Justificativas);
            if (just != null)
                codigosVinculacao.Add(just.CodigoVinculacaoTabelas);
            else
                Logger.Info("Não existe configuração para Justificativas no Sinótico de Veículos", TipoInfoLogger.Aviso);

            var justInval = CarregarConfiguracaoVinculacao(codigoEmpresa, Vinculacoes.JustificativasInvalidacao);
            if (justInval != null)
                codigosVinculacao.Add(justInval.CodigoVinculacaoTabelas);
            else
                Logger.Info("Não existe configuração para Justificativas Inválidas no Sinótico de Veículos", TipoInfoLogger.Aviso);

            var especificacao = VeiculosEspecificacao.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigosVinculacao);

            // One query fetches both kinds, which are split in memory by CodigoVinculacao below.
            List<Justificativas> justificativas = _servicoBD.CarregarPorEspecificacoes<Justificativas>(especificacao).ToList();

            // The null checks keep the lambdas from dereferencing a missing configuration, and
            // both properties are always non-null lists.
            return new ListaJustificativas
            {
                Justificativas = just != null ? justificativas.Where(j => j.CodigoVinculacao == just.CodigoVinculacaoTabelas).ToList() : new List<Justificativas>(),
                JustificativasInvalidacao = justInval != null ? justificativas.Where(j => j.CodigoVinculacao == justInval.CodigoVinculacaoTabelas).ToList() : new List<Justificativas>()
            };
        }

        /// <summary>
        /// Finds the company's ConfiguracaoApp for the SinoticoVeiculos application with its
        /// ConfiguracaoAppVinculacao loaded, then the link whose Identificador equals the enum
        /// description. Returns null when either one is absent.
        /// </summary>
        private ConfiguracaoAppVinculacao CarregarConfiguracaoVinculacao(int codigoEmpresa, Vinculacoes nomeVinculacao)
        {
            var configuracao = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppVinculacao).FirstOrDefault(x => x.NomeAplicativo.Equals(MnmonicoAplicacao.SinoticoVeiculos.Descricao()) && x.CodigoEmpresa == codigoEmpresa);
            if (configuracao != null)
            {
                return configuracao.ConfiguracaoAppVinculacao.FirstOrDefault(x => x.Identificador.Equals(nomeVinculacao.Descricao()));
            }
            else
                return null;
        }

        /// <summary>
        /// The filtering, ordering and paging in the OData options are handed to _servicoBD as they
        /// are.
        /// </summary>
        public IEnumerable<Referencia> ConsultaReferencia(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Referencia>(queryOptions);
        }
        #endregion Métodos Públicos
    }
}
