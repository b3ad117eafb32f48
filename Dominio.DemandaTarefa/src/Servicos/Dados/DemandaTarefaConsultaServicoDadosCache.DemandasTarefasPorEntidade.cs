/*
 * Enriches demands loaded from an underlying data service with type and subtype descriptions taken
 * from per-company cached lists, and passes task queries straight through. Demand queries first
 * fetch raw demands, then read both cached lookups for the same company, and join on the service
 * type and subtype codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Builds editable demand views for a group and form type, restricted to one company, and
        /// returns a materialized list.
        /// </summary>
        public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, TipoForma tipoForma, int codigoEmpresa)
        {
            var demandas = _servico.CarregarDemandasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
            // Both lookups use the same company code as the demand query, so descriptions come
            // from that company's types and subtypes only.
            var tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa);
            var subtiposServicos = CarregarSubTiposServicosEmCache(codigoEmpresa);
            // Inner joins drop any demand whose type or subtype code has no matching CodigoGrupo,
            // and repeat a demand once per matching entry. For example, type "Poda" and subtype
            // "Galho" give TipoDemanda "Poda > Galho". Origem "S" maps to "Sala de Monitoramento"
            // and any other value to "Responsável".
            return demandas.Join(tiposServicos,
                        d => d.CodigoTipoServico,
                        ts => ts.CodigoGrupo,
                        (d, ts) => new { d, ts })
                    .Join(subtiposServicos,
                        a => a.d.CodigoSubTipoServico,
                        sts => sts.CodigoGrupo,
                        (a, sts) => new DemandaEdicao
                        {
                            Codigo = a.d.Codigo,
                            CodigoMacroSetor = a.d.CodigoMacroSetor,
                            CodigoSetor = a.d.CodigoSetor,
                            CodigoRegiao = a.d.CodigoRegiao,
                            CodigoBairro = a.d.CodigoBairro,
                            CodigoFiscal = a.d.CodigoFiscal,
                            CodigoTipoServico = a.d.CodigoTipoServico,
                            CodigoSubTipoServico = a.d.CodigoSubTipoServico,
                            TipoDemanda = a.ts.Descricao + " > " + sts.Descricao,
                            NomeSolicitante = a.d.NomeSolicitante,
                            EmailSolicitante = a.d.EmailSolicitante,
                            TelefoneSolicitante = a.d.TelefoneSolicitante,
                            Observacao = a.d.Observacao,
                            DataAbertura = a.d.DataAbertura,
                            DataFechamento = a.d.DataFechamento,
                            Prioridade = a.d.Prioridade,
                            Latitude = a.d.Latitude,
                            Longitude = a.d.Longitude,
                            Endereco = a.d.Endereco,
                            Status = a.d.Status,
                            Origem = a.d.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável",
                            CodigoResponsavel = a.d.CodigoResponsavel,
                            CodigoEmpresa = a.d.CodigoEmpresa
                        })
                    .ToList();
        }

        public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, TipoForma tipoForma, int codigoEmpresa)
        {
            // Tasks receive no lookup enrichment and are returned as the underlying service
            // provides them.
            return _servico.CarregarTarefasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
        }
    }
}
