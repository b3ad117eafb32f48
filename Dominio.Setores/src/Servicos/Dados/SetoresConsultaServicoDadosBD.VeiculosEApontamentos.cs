/*
 * Reads vehicle, device and sector data through _servicoBD and shapes it for the sector query
 * service. Latest vehicle positions come from joining each vehicle-device link to its last
 * tracking record and to its device. Sector records come from the manual sectors when any exist,
 * otherwise from the vehicle. They are then cleaned and labelled with drivers, whose badges are
 * resolved through _servicoComum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Http.OData.Query;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        public IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus()
        {
            var vd = _servicoBD
                                    .CarregarTodos<VeiculoDispositivoPeriodico>()
                                    .AsQueryable();

            var rp = _servicoBD
                                .CarregarTodos<RastreamentoPeriodico>()
                                .AsQueryable();

            var disp = _servicoBD
                                .CarregarTodos<Dispositivos>()
                                .AsQueryable();

            // Both joins are inner joins. A link with no matching tracking record, or a record
            // with no matching device, yields no row. Ignition and connection status come from the
            // device; the position and meter values come from the tracking record.
            var queryRaw = rp.Join(vd,
                p => p.Codigo,
                v => v.CodigoUltimoPeriodico,
                (p, v) => new
                {
                    p,
                    v
                }).Join(disp, h => h.p.CodigoDispositivo, d => d.Codigo,
                (h, d) => new VeiculoAtualizado
                {
                    CodigoVeiculoDispositivo = h.v.CodigoVeiculoDispositivo,
                    CodigoVeiculo = h.p.CodigoVeiculo,
                    CodigoDispositivo = h.p.CodigoDispositivo,
                    DataHora = h.p.DataHora,
                    Latitude = h.p.Latitude,
                    Longitude = h.p.Longitude,
                    Parado = h.p.Parado,
                    Velocidade = h.p.Velocidade,
                    Hodometro1 = h.p.Hodometro1,
                    Hodometro2 = h.p.Hodometro2,
                    Horimetro = h.p.Horimetro,
                    StatusIgnicao = d.StatusIgnicao,
                    Conectado = d.Conectado
                });


            return queryRaw.ToList();


        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
        }

        public TipoVeiculo CarregarTipoVeiculoPorVeiculo(int codigoVeiculo)
        {
            var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);
            // This takes two lookups: the vehicle first, then its type through CodigoTipo.
            return _servicoBD.CarregarPorCodigo<TipoVeiculo>(veiculo.CodigoTipo);
        }

        public IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo)
        {
            var setor = _servicoBD
                            .CarregarPorCodigo<SetorRealizado>(codigo);

            // If any manual sector is linked to this realized sector, its records are used and the
            // vehicle's own records are never loaded.
            var setorManual = _servicoBD
                .CarregarPorEspecificacoes(
                    SetoresEspecificacao.CarregarSetorManualPorCodigoSetorRealizado(codigo)).ToList();

            List<ApontamentosVeiculo> lista = null;

            if (setorManual != null && setorManual.Any())
            {
                lista = CarregarApontamentosManuais(setorManual);
            }
            else
                lista = CarregarApontamentosVeiculos(setor);

            // Null values become empty and trailing null characters are cut, so a value of 1234
            // followed by two null characters becomes 1234 before it is used as a badge key.
            lista.AsParallel().ForAll(x => x.ValorString = (x.ValorString ?? string.Empty).TrimEnd('\0'));
            // Driver labels are loaded only when the sector has a vehicle.
            if (setor.CodigoVeiculo.HasValue)
                CarregarMotoristasApontamentos(lista, setor.CodigoVeiculo.Value);

            return lista;
        }

        private void CarregarMotoristasApontamentos(List<ApontamentosVeiculo> lista, int codigoVeiculo)
        {
            // An empty list has no records to label. This also assumes every record shares the
            // CodigoMacro of the first record.
            if (lista.Count == 0)
                return;
            var codigo = lista.Select(v => v.CodigoMacro).First();
            // With no driver-entry codes for this macro, no record gets a Motorista value.
            var codsApontamentoMotora = CarregarCodigosApontamentosMotoristas(codigo);

            if (codsApontamentoMotora.Count > 0)
            {
                var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);

                // Records whose CodigoMacroArvore is a driver code become the badge entries used
                // below.
                var item = lista.Where(i => codsApontamentoMotora.Contains(i.CodigoMacroArvore.Value)).ToList();

                if (item != null && item.Count > 0)
                {
                    // A single driver entry labels every record as badge, dash, name, including
                    // records earlier than that entry. The name is empty when no driver matches
                    // the badge for the vehicle's company and the first record's operation.
                    if (item.Count == 1)
                    {
                        var chave = item.First().ValorString;
                        var motorista = _servicoComum.CarregarMotoristaPorCracha(veiculo.CodigoEmpresa, chave,
                            lista.First().CodigoOperacao);
                        lista.ForEach(mm => mm.Motorista = chave + " - " + (motorista != null ? motorista.Nome : string.Empty));
                    }
                    else
                    {
                        // The label and the Codigo of the last applied entry carry across the
                        // loop, so each record keeps the previous driver unless a newer entry
                        // applies.
                        string nomeMotora = null;
                        var codAnterior = 0;
                        foreach (var apontamentos in lista)
                        {
                            nomeMotora = ConsultarNomeMotorista(item, nomeMotora, ref codAnterior, veiculo.CodigoEmpresa,
                                apontamentos.DataHora);
                            apontamentos.Motorista = nomeMotora;
                        }
                    }
                }
            }
        }

        private string ConsultarNomeMotorista(List<ApontamentosVeiculo> item, string nomeMotora, ref int codAnterior,
                                              int codigoEmpresa, DateTime? data)
        {

            // The first record always gets the first driver entry, whatever its time, and that
            // entry's Codigo becomes the starting point.
            if (nomeMotora == null)
            {
                var chave = item.First().ValorString;
                codAnterior = item.First().Codigo;
                var motorista = _servicoComum.CarregarMotoristaPorCracha(codigoEmpresa, chave,
                                                                               item.First().CodigoOperacao);
                nomeMotora = chave + " - " + (motorista != null ? motorista.Nome : string.Empty);
            }
            else
            {
                var ultimoCodigo = codAnterior;
                // This takes the first entry in list order that is at or before this record's time
                // and has a Codigo above the last applied one, so at most one switch happens per
                // record. For example, with entries 10 at 08:00 and 20 at 12:00, once 10 is
                // applied a 13:00 record switches to 20 and a 14:00 record keeps it. A null
                // DataHora makes the comparison false, so the label is kept.
                var apontamento =
                                item.FirstOrDefault(
                                    f => f.DataHora <= data && f.Codigo > ultimoCodigo);

                if (apontamento != null)
                {
                    codAnterior = apontamento.Codigo;
                    var chave = apontamento.ValorString;
                    var motorista = _servicoComum.CarregarMotoristaPorCracha(codigoEmpresa, chave,
                                                                                   item.First().CodigoOperacao);
                    nomeMotora = chave + " - " + (motorista != null ? motorista.Nome : string.Empty);
                }
            }
            // With no matching entry, the incoming label is returned unchanged.
            return nomeMotora;
        }
    }
}
