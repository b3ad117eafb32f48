/*
 * Finds the passages of vehicles through a circle around the queried position. History points are
 * first filtered to valid coordinates with a timestamp and to those inside the radius, then
 * grouped per vehicle. For each remaining point not yet covered, a passage is built from that
 * point plus the points returned by ConsultaPontosAntes and ConsultaPontosDepois.
 * HelperControlePassagem records the points already placed so that later points of the same
 * passage are skipped.
 */
using Area.Comum.Util;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Dominio.Veiculos.Helpers;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        public List<Passagens> ConsultarHistoricoPassagemPorQpv2(ConsultaPassagem consultaPassagem)
        {
            ConcurrentBag<Passagens> passagens = new ConcurrentBag<Passagens>();
            ConcurrentDictionary<KeyDictionary, ConcurrentBag<HistoricoPassagem>> DATABASE_VEICULO =
                new ConcurrentDictionary<KeyDictionary, ConcurrentBag<HistoricoPassagem>>();
            // Coordinates are integers scaled by a million, so ±90000000 means ±90 degrees. Null
            // latitude or longitude fails these comparisons and is dropped, which keeps the later
            // .Value calls from throwing. The sort by vehicle and then by time sets the order of
            // the per-point loop.
            List<HistoricoPassagem> historicosEncontrados =
                consultaPassagem.HistoricosPassagem
                    .OrderBy(x => x.CodigoVeiculo)
                    .ThenBy(x => x.DataHora)
                    .Where(x => x.Latitude >= -90000000 && x.Latitude <= 90000000 && x.Longitude >= -180000000 && x.Longitude <= 180000000 && x.DataHora.HasValue).ToList();
            // Points outside the circle are collected here and removed after the loop, because the
            // list cannot be changed while it is being enumerated.
            List<HistoricoPassagem> remover = new List<HistoricoPassagem>();
            foreach (HistoricoPassagem x in historicosEncontrados)
            {
                bool isIncludeCircle = false;
                // For example, a latitude of -23550000 becomes -23.55 degrees.
                Posicao vehiclePosition = new Posicao(x.Latitude.HasValue ? (int)(x.Latitude) / 1000000.0 : 0,
                    x.Longitude.HasValue ? (int)(x.Longitude) / 1000000.0 : 0);
                Posicao referencePosition = new Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
                isIncludeCircle = IdentificaPontoForma.IsPointInCircle(consultaPassagem.Raio, referencePosition,
                    vehiclePosition);

                if (!isIncludeCircle) remover.Add(x);
            }

            remover.ForEach(x => historicosEncontrados.Remove(x));

            var listaPontosVeiculosAgrupada = historicosEncontrados.GroupBy(x => x.CodigoVeiculo);
            //funcao para adicionar itens ao dicionario
            foreach (var grupoVeiculo in listaPontosVeiculosAgrupada)
            {
                ConcurrentBag<HistoricoPassagem> listAsc = new ConcurrentBag<HistoricoPassagem>(grupoVeiculo.CloneList());
                // KeyDictionary does not override equality, so each new key is distinct and this
                // always adds. Later lookups scan the entries by CodigoVeiculo instead.
                DATABASE_VEICULO.AddOrUpdate(new KeyDictionary() { Asc = true, CodigoVeiculo = grupoVeiculo.Key },
                    listAsc, (key, value) => listAsc);
            }
            HelperControlePassagem helper = new HelperControlePassagem();
            // Points are processed one at a time, so each point sees the passages the points before
            // it registered with the helper.
            historicosEncontrados.ForEach(h =>
            {
                // A point already included in an earlier passage starts no new one.
                bool jaRegistrada = helper.JaRegistrada(h.Latitude.Value, h.Longitude.Value, h.CodigoVeiculo, h.DataHora.Value);
                if (!jaRegistrada)
                {
                    try
                    {
                        List<HistoricoPassagem> depois = ConsultaPontosDepois(h.CodigoVeiculo, h.DataHora.Value, consultaPassagem, DATABASE_VEICULO.FirstOrDefault(x => x.Key.CodigoVeiculo == h.CodigoVeiculo).Value);
                        List<HistoricoPassagem> antes = ConsultaPontosAntes(h.CodigoVeiculo, h.DataHora.Value, consultaPassagem, DATABASE_VEICULO.FirstOrDefault(x => x.Key.CodigoVeiculo == h.CodigoVeiculo).Value).ToList();
                        antes.AddRange(depois);
                        antes.Add(h);
                        // The passage holds the earlier and later points plus the current one,
                        // sorted by time.
                        passagens.Add(new Passagens() { Veiculo = h.CodigoVeiculo, Historico = new List<HistoricoPassagem>(antes.OrderBy(x => x.DataHora)) });
                        helper.Add(antes);
                    }
                    catch (Exception e)
                    {
                        // The error is logged and rethrown, so one failing point aborts the whole
                        // query.
                        Logger.Error(e);
                        throw;
                    }
                }
            });
            return passagens.ToList();
        }
    }

    public class KeyDictionary
    {
        public int CodigoVeiculo { get; set; }
        public bool Asc { get; set; }
    }
}
