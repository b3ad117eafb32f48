/*
 * Finds vehicle passages through a circular area within a time window, and serves reference and
 * sector lookups from _servicoBD. ConsultarPassagens filters points by time, a bounding box and an
 * exact circle test, and caches each vehicle's survivors in the shared DATABASE_VEICULO. Then, for
 * each point not yet covered, it calls ConsultaPontosAntes and ConsultaPontosDepois to gather that
 * vehicle's in-circle points on both sides. Those two read the given bag or else the database, and
 * write their result back to DATABASE_VEICULO. Reference methods flatten sector references into
 * rows grouped by client and type, with area outlines attached; sector methods attach areas to
 * sectors.
 */
using Aplicacao.Geral;
using Area.Comum;
using Area.Comum.Util;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.Helpers;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;
using Referencias = Contexto.VeiculosGenerico.Entidades.Referencias;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Historico Passagem
        /// <summary>
        /// Returns the vehicle's points from date up to consultaPassagem.DataFim that lie inside
        /// the query circle, newest first by DataHoraGMT. It filters the bag it is given or, when
        /// that is null, loads from the database. It also stores the result in DATABASE_VEICULO
        /// under a descending key for this vehicle.
        /// </summary>
        public List<HistoricoPassagem> ConsultaPontosDepois(int codigoVeiculo, DateTime date, ConsultaPassagem consultaPassagem, ConcurrentBag<HistoricoPassagem> historicoDatabaseVeiculo)
        {
            // The lower bound is the reference instant, not the query's start date.
            var dtInicio = date;
            var dtFim = consultaPassagem.DataFim;

            Area.Comum.Util.Posicao PosicaoOrigialRaio = new Area.Comum.Util.Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            Area.Comum.Util.Limite LimiteRaio = Area.Comum.Util.IdentificaPontoForma.LatitudeLongitude(new Area.Comum.Util.Raio() { metros = consultaPassagem.Raio }, PosicaoOrigialRaio);
            var latPos = LimiteRaio.northeast.latitude;
            var latNeg = LimiteRaio.southwest.latitude;
            var lngPos = LimiteRaio.northeast.longitude;
            var lngNeg = LimiteRaio.southwest.longitude;

            // Stored point coordinates are integers in degrees times 1,000,000, so the box corners
            // are scaled the same way; e.g. a northeast latitude of -23.5 becomes -23,500,000.
            Area.Comum.Util.Posicao posicaoRaio = new Area.Comum.Util.Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            Area.Comum.Util.Limite limiteRaio = Area.Comum.Util.IdentificaPontoForma.LatitudeLongitude(new Area.Comum.Util.Raio() { metros = consultaPassagem.Raio }, posicaoRaio);
            var latPosRaio = limiteRaio.northeast.latitude * 1000000;
            var latNegRaio = limiteRaio.southwest.latitude * 1000000;
            var lngPosRaio = limiteRaio.northeast.longitude * 1000000;
            var lngNegRaio = limiteRaio.southwest.longitude * 1000000;

            var historicosEncontrados = default(List<HistoricoPassagem>);
            // With a bag, time and the rectangular box are checked in memory. Without one, the
            // rows come from the database specification, and only the circle test below narrows
            // them by position.
            if (historicoDatabaseVeiculo != null)
                historicosEncontrados = historicoDatabaseVeiculo.Where(h => h.DataHora >= dtInicio && h.DataHora <= dtFim && h.Latitude >= latNegRaio && h.Latitude <= latPosRaio && h.Longitude >= lngNegRaio && h.Longitude <= lngPosRaio).ToList();
            else
                historicosEncontrados = _servicoBD.CarregarPorEspecificacoes<HistoricoPassagem>(VeiculosGenericoEspecificacao.CarregarHistoricoPassagemPorCodigoVeiculoMaxDataPrevista(codigoVeiculo, dtInicio, dtFim), new Expression<Func<HistoricoPassagem, object>>[] { }).ToList();


            var remover = new List<HistoricoPassagem>();

            // Points outside the circle are collected first and removed after the loop, because a
            // List cannot be changed while foreach walks it.
            foreach (var x in historicosEncontrados)
            {
                bool flag = false;

                // Turns the scaled integers back into degrees, e.g. -23500000 becomes -23.5; a
                // missing coordinate becomes 0.
                Posicao posicaoForaDoRaio = new Posicao(x.Latitude.HasValue ? Convert.ToDouble(x.Latitude.Value) / Math.Pow(10, 6) : 0, x.Longitude.HasValue ? Convert.ToDouble(x.Longitude.Value) / Math.Pow(10, 6) : 0);
                Posicao posicaoMaquina = new Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
                flag = Area.Comum.Util.IdentificaPontoForma.IsPointInCircle(consultaPassagem.Raio, posicaoMaquina, posicaoForaDoRaio);


                if (!flag)
                    remover.Add(x);
            }

            remover.ForEach(x => historicosEncontrados.Remove(x));
            historicosEncontrados.RemoveAll(x => x == null);

            List<HistoricoPassagem> retorno = new List<HistoricoPassagem>();
            // Writes this side's result into the shared cache; the value for a new key and the
            // replacing value are built the same way. A ConcurrentBag does not keep the order it
            // was filled in, so readers of the cache must not rely on this newest-first sort.
            DATABASE_VEICULO.AddOrUpdate(new KeyDictionary() { Asc = false, CodigoVeiculo = codigoVeiculo }, new ConcurrentBag<HistoricoPassagem>(historicosEncontrados.OrderByDescending(x => x.DataHoraGMT)), (key, value) =>
            {
                return new ConcurrentBag<HistoricoPassagem>(historicosEncontrados.OrderByDescending(x => x.DataHoraGMT));
            });

            // Sorts again for the caller, so the returned list is newest first whatever the bag's
            // order.
            return historicosEncontrados.OrderByDescending(x => x.DataHoraGMT).ToList();
        }

        /// <summary>
        /// Counterpart of ConsultaPontosDepois for the span from consultaPassagem.DataInicio up to
        /// date. It uses the Min database specification when no bag is given, and writes a
        /// descending cache entry just as ConsultaPontosDepois does.
        /// </summary>
        public List<HistoricoPassagem> ConsultaPontosAntes(int codigoVeiculo, DateTime date, ConsultaPassagem consultaPassagem, ConcurrentBag<HistoricoPassagem> historicoDatabaseVeiculo)
        {
            var dtInicio = consultaPassagem.DataInicio;
            // The upper bound is the reference instant.
            var dtFim = date;

            Area.Comum.Util.Posicao PosicaoOrigialRaio = new Area.Comum.Util.Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            Area.Comum.Util.Limite LimiteRaio = Area.Comum.Util.IdentificaPontoForma.LatitudeLongitude(new Area.Comum.Util.Raio() { metros = consultaPassagem.Raio }, PosicaoOrigialRaio);
            var latPos = LimiteRaio.northeast.latitude;
            var latNeg = LimiteRaio.southwest.latitude;
            var lngPos = LimiteRaio.northeast.longitude;
            var lngNeg = LimiteRaio.southwest.longitude;

            Area.Comum.Util.Posicao posicaoRaio = new Area.Comum.Util.Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            Area.Comum.Util.Limite limiteRaio = Area.Comum.Util.IdentificaPontoForma.LatitudeLongitude(new Area.Comum.Util.Raio() { metros = consultaPassagem.Raio }, posicaoRaio);
            var latPosRaio = limiteRaio.northeast.latitude * 1000000;
            var latNegRaio = limiteRaio.southwest.latitude * 1000000;
            var lngPosRaio = limiteRaio.northeast.longitude * 1000000;
            var lngNegRaio = limiteRaio.southwest.longitude * 1000000;

            var historicosEncontrados = default(List<HistoricoPassagem>);
            // The bag passed by ConsultarPassagens holds the vehicle's whole filtered set for the
            // window, so this filter keeps only the part at or before date.
            if (historicoDatabaseVeiculo != null)
                historicosEncontrados = historicoDatabaseVeiculo.Where(h => h.DataHora >= dtInicio && h.DataHora <= dtFim && h.Latitude >= latNegRaio && h.Latitude <= latPosRaio && h.Longitude >= lngNegRaio && h.Longitude <= lngPosRaio).ToList();
            else
                historicosEncontrados = _servicoBD.CarregarPorEspecificacoes<HistoricoPassagem>(VeiculosGenericoEspecificacao.CarregarHistoricoPassagemPorCodigoVeiculoMinDataPrevista(codigoVeiculo, dtInicio, dtFim), new Expression<Func<HistoricoPassagem, object>>[] { }).ToList();

            var remover = new List<HistoricoPassagem>();

            foreach (var x in historicosEncontrados)
            {
                bool flag = false;

                // Same degree conversion and circle test as in ConsultaPontosDepois.
                Posicao posicaoForaDoRaio = new Posicao(x.Latitude.HasValue ? Convert.ToDouble(x.Latitude.Value) / Math.Pow(10, 6) : 0, x.Longitude.HasValue ? Convert.ToDouble(x.Longitude.Value) / Math.Pow(10, 6) : 0);
                Posicao posicaoMaquina = new Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
                flag = Area.Comum.Util.IdentificaPontoForma.IsPointInCircle(consultaPassagem.Raio, posicaoMaquina, posicaoForaDoRaio);


                if (!flag) remover.Add(x);
            }

            remover.ForEach(x => historicosEncontrados.Remove(x));
            historicosEncontrados.RemoveAll(x => x == null);

            List<HistoricoPassagem> retorno = new List<HistoricoPassagem>();
            DATABASE_VEICULO.AddOrUpdate(new KeyDictionary() { Asc = false, CodigoVeiculo = codigoVeiculo }, new ConcurrentBag<HistoricoPassagem>(historicosEncontrados.OrderByDescending(x => x.DataHoraGMT)), (key, value) =>
            {
                return new ConcurrentBag<HistoricoPassagem>(historicosEncontrados.OrderByDescending(x => x.DataHoraGMT));
            });

            // Newest first, like ConsultaPontosDepois; ConsultarPassagens sorts the merged passage
            // again by DataHoraGMT ascending.
            return historicosEncontrados.OrderByDescending(x => x.DataHoraGMT).ToList();
        }

        /// <summary>
        /// Splits the given points into passages through the query circle and appends them to
        /// consultaPassagem.Resultado. Each passage starts from a point the helper has not yet
        /// covered. It holds that point plus the vehicle's in-circle points between DataInicio and
        /// DataFim on both sides of it, ordered by DataHoraGMT.
        /// </summary>
        public void ConsultarPassagens(List<HistoricoPassagem> historicos, ConsultaPassagem consultaPassagem, bool validarMudancaDePersistencia)
        {
            consultaPassagem.DataInicio = consultaPassagem.DataInicio;
            var dtInicio = consultaPassagem.DataInicio;

            consultaPassagem.DataFim = consultaPassagem.DataFim;
            var dtFim = consultaPassagem.DataFim;

            var latPos = 0;
            var latNeg = 0;
            var lngPos = 0;
            var lngNeg = 0;

            // Corners are truncated to int to match the scaled integer coordinates; e.g.
            // 12.3456789 degrees becomes 12345678.
            Area.Comum.Util.Posicao posicaoRaio = new Area.Comum.Util.Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            Area.Comum.Util.Limite limiteRaio = Area.Comum.Util.IdentificaPontoForma.LatitudeLongitude(new Area.Comum.Util.Raio() { metros = consultaPassagem.Raio }, posicaoRaio);
            var latPosRaio = (int)(limiteRaio.northeast.latitude * 1000000);
            var latNegRaio = (int)(limiteRaio.southwest.latitude * 1000000);
            var lngPosRaio = (int)(limiteRaio.northeast.longitude * 1000000);
            var lngNegRaio = (int)(limiteRaio.southwest.longitude * 1000000);

            var remover = new List<HistoricoPassagem>();

            // A null Latitude, Longitude or DataHora makes its lifted comparison false, so such
            // points fall out here. The later .Value reads rely on that.
            List<HistoricoPassagem> historicosEncontrados = (from h in historicos
                                                            where h.DataHora >= consultaPassagem.DataInicio && h.DataHora <= consultaPassagem.DataFim
                                                            && h.Latitude >= latNegRaio && h.Latitude <= latPosRaio && h.Longitude >= lngNegRaio && h.Longitude <= lngPosRaio
                                                            select h).ToList();



            var validacaoChamadaBD = default(TimeSpan);
            var tempoRetornoValido = default(TimeSpan);



            // cronometoValidacao spans both the circle test and the removal, while
            // cronometoFiltroValido times only the removal.
            Stopwatch cronometoValidacao = new Stopwatch();
            cronometoValidacao.Start();

            foreach (var x in historicosEncontrados)
            {
                bool flag = false;

                // Degree conversion as in ConsultaPontosDepois: a scaled value of 45123456 becomes
                // 45.123456.
                Posicao posicaoForaDoRaio = new Posicao(x.Latitude.HasValue ? Convert.ToDouble(x.Latitude.Value) / Math.Pow(10, 6) : 0, x.Longitude.HasValue ? Convert.ToDouble(x.Longitude.Value) / Math.Pow(10, 6) : 0);
                Posicao posicaoMaquina = new Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
                flag = Area.Comum.Util.IdentificaPontoForma.IsPointInCircle(consultaPassagem.Raio, posicaoMaquina, posicaoForaDoRaio);

                if (!flag)
                    remover.Add(x);
            }

            Stopwatch cronometoFiltroValido = new Stopwatch();
            cronometoFiltroValido.Start();

            // Removal happens after the loop so the foreach over historicosEncontrados is not
            // disturbed.
            remover.ForEach(x => historicosEncontrados.Remove(x));

            cronometoFiltroValido.Stop();
            tempoRetornoValido = cronometoFiltroValido.Elapsed;

            cronometoValidacao.Stop();
            validacaoChamadaBD = cronometoValidacao.Elapsed;



            // A new helper per call, so passages registered in one call do not hide points in
            // another.
            var helper = new HelperControlePassagem();

            // Passages are gathered in a ConcurrentBag, whose enumeration order need not match the
            // order of Add. Resultado therefore does not follow the order of the points.
            var passagens = new ConcurrentBag<Passagens>();

            // Caches each vehicle's filtered points under an ascending key before the loop.
            // ConsultaPontosAntes and ConsultaPontosDepois can then filter this in-memory set
            // instead of querying the database.
            historicosEncontrados.GroupBy(u => u.CodigoVeiculo).ToList().ForEach(x =>
            {
                var listAsc = new ConcurrentBag<HistoricoPassagem>(x.CloneList());
                DATABASE_VEICULO.AddOrUpdate(new KeyDictionary() { Asc = true, CodigoVeiculo = x.Key }, listAsc, (key, value) =>
                {
                    return listAsc;
                });
            });

            // Runs over the points that survived the filters, one at a time, so each point sees the
            // passages the points before it registered with the helper.
            historicosEncontrados.ForEach(h =>
            {
                // The filters above keep only points with Latitude, Longitude and DataHora.
                bool jaRegistrada = helper.JaRegistrada(h.Latitude.Value, h.Longitude.Value, h.CodigoVeiculo, h.DataHora.Value);
                if (jaRegistrada == false)
                {
                    // Looks up the vehicle's ascending entry, which holds all its filtered points;
                    // the descending entries hold only one side of an earlier point.
                    var historicosDepois = ConsultaPontosDepois(h.CodigoVeiculo, h.DataHora.Value, consultaPassagem, DATABASE_VEICULO.FirstOrDefault(x => x.Key.CodigoVeiculo == h.CodigoVeiculo && x.Key.Asc).Value);
                    // If no ascending entry matched, FirstOrDefault yields a default pair whose
                    // Value is null, and the call falls back to the database query.
                    var historicosAntes = ConsultaPontosAntes(h.CodigoVeiculo, h.DataHora.Value, consultaPassagem, DATABASE_VEICULO.FirstOrDefault(x => x.Key.CodigoVeiculo == h.CodigoVeiculo && x.Key.Asc).Value);

                    // Before-points, after-points and the starting point itself are merged into
                    // one list, then sorted oldest first by DataHoraGMT when the passage is built.
                    historicosAntes.AddRange(historicosDepois);

                    historicosAntes.Add(h);

                    passagens.Add(new Passagens() { Veiculo = h.CodigoVeiculo, Historico = new List<HistoricoPassagem>(historicosAntes.OrderBy(x => x.DataHoraGMT)) });

                    // Registers this passage with the helper, so that later calls to JaRegistrada can
                    // treat these points as already covered.
                    helper.Add(historicosAntes);
                }
            });

            // Appends rather than replaces, so results already on consultaPassagem are kept;
            // Resultado must not be null.
            consultaPassagem.Resultado.AddRange(passagens.ToList());
        }
        #endregion

        #region Referencias Controlador OData
        /// <summary>
        /// OData read of all references with sector, type, coordinates and macrosector requested
        /// for loading; queryOptions is handed to the data service.
        /// </summary>
        public IQueryable<Referencias> ConsultarReferencias(ODataQueryOptions<Referencias> queryOptions)
        {
            return _servicoBD.CarregarPorEspecificacoes<Referencias>(VeiculosGenericoEspecificacao.CarregarReferencias(), new Expression<Func<Referencias, object>>[] { x => x.Setor, x => x.TipoReferencia, x => x.Coordenada, x => x.Setor.Macrosetor }, queryOptions);
        }

        /// <summary>
        /// Same includes as ConsultarReferencias, narrowed by the specification to one reference
        /// code.
        /// </summary>
        public IQueryable<Referencias> ConsultarReferenciaPorCodigo(int codigo, ODataQueryOptions<Referencias> queryOptions)
        {
            return _servicoBD.CarregarPorEspecificacoes<Referencias>(VeiculosGenericoEspecificacao.CarregarReferencias(codigo), new Expression<Func<Referencias, object>>[] { x => x.Setor, x => x.TipoReferencia, x => x.Coordenada, x => x.Setor.Macrosetor }, queryOptions);
        }


        /// <summary>
        /// Builds one Referencias result whose Cliente list groups the given clients' references by
        /// client code and whose Referencia list groups them by reference type. Every active sector
        /// is loaded, then each sector's references with one query per sector. The client filter is
        /// applied afterwards in memory.
        /// </summary>
        public List<ObjetoValor.Referencias> ConsultarReferenciasPorCliente(List<int> codigosClientes)
        {
            var referencias = new List<ObjetoValor.ReferenciaForma>();

            List<Setor> setores = _servicoBD.CarregarPorEspecificacoes<Setor>(VeiculosGenericoEspecificacao.CarregarSetoresAtivos(), new Expression<Func<Setor, object>>[] { }).ToList();
            setores.ForEach(s =>
            {
                var respReferencias = _servicoBD.CarregarPorEspecificacoes<Referencias>(VeiculosGenericoEspecificacao.CarregarReferenciaPorSetor(s.Codigo), new Expression<Func<Referencias, object>>[] { x => x.TipoReferencia }).ToList();

                if (respReferencias.Count > 0)
                {
                    respReferencias.ForEach(r =>
                    {
                        // Address fields are left empty. Latitude and Longitude come from the
                        // reference's first coordinate, or null when it has none.
                        referencias.Add(new ObjetoValor.ReferenciaForma()
                        {
                            CodigoCliente = s.Macrosetor.Cliente.Codigo,
                            RazaoSocial = s.Macrosetor.Cliente.Descricao,
                            Tipo = r.TipoReferencia.Nome,
                            CodigoReferenciaForma = r.Codigo,
                            TipoReferencia = r.TipoReferencia.Codigo,
                            Descricao = r.Descricao,
                            Cidade = string.Empty,
                            Uf = string.Empty,
                            Logradouro = string.Empty,
                            Rua = string.Empty,
                            Numero = string.Empty,
                            Bairro = string.Empty,
                            Cep = string.Empty,
                            Latitude = r.Coordenada?.FirstOrDefault()?.Latitude,
                            Longitude = r.Coordenada?.FirstOrDefault()?.Longitude,
                            Raio = r.Raio,
                            Observacao = r.Observacao,
                            TempoLimiteSemAlarme = r.TempoLimiteSemAlarme,
                            CodigoSetor = r.Setor.Codigo,
                            CodigoMacroSetor = r.Setor.Macrosetor.Codigo
                        });
                    });
                }
            });

            var retorno = new ObjetoValor.Referencias();
            // A null CodigoCliente is compared as 0. Each group's Descricao is the Tipo of its
            // first reference, so a client group is labelled with one of its reference type names.
            retorno.Cliente = (from x in referencias
                               where codigosClientes.Contains(x.CodigoCliente ?? 0)
                               group x by x.CodigoCliente into x
                               select new ObjetoValor.TiposReferencias()
                               {
                                   Codigo = x.Key.Value,
                                   Descricao = x.FirstOrDefault().Tipo,
                                   Referencias = x.ToList()
                               }).ToList();

            // Same client filter, grouped by reference type code; a reference appears in both
            // lists.
            retorno.Referencia = (from x in referencias
                                  where codigosClientes.Contains(x.CodigoCliente ?? 0)
                                  group x by x.TipoReferencia into x
                                  select new ObjetoValor.TiposReferencias()
                                  {
                                      Codigo = x.Key,
                                      Descricao = x.FirstOrDefault().Tipo,
                                      Referencias = x.ToList()
                                  }).ToList();

            var codigosSetores = referencias.Select(x => x.CodigoSetor).Distinct().ToList();
            var codigosMacroSetores = referencias.Select(x => x.CodigoMacroSetor).Distinct().ToList();

            // Fills Area on every reference, including those of clients filtered out above. The
            // groups hold these same ReferenciaForma objects, so the areas appear in both lists of
            // retorno.
            referencias.ForEach(x =>
            {
                x.Area = new List<SetorArea>();

                // A positive sector code wins: its areas are attached with coordinates ordered by
                // Codigo. Only without one is the macrosector outline used.
                if (x.CodigoSetor != null && x.CodigoSetor > 0)
                {
                    var areas = _servicoBD.CarregarPorEspecificacoes<SetorArea>(VeiculosGenericoEspecificacao.CarregarAreaSetores(x.CodigoSetor.Value), new Expression<Func<SetorArea, object>>[] { }).ToList();
                    areas.ForEach(area =>
                    {
                        var coordenadas = _servicoBD.CarregarPorEspecificacoes<SetorAreaCoordenada>(VeiculosGenericoEspecificacao.CarregarCoordenadaPorArea(area.Codigo), new Expression<Func<SetorAreaCoordenada, object>>[] { }).OrderBy(y => y.Codigo).ToList();
                        area.Coordenadas = coordenadas;
                        x.Area.Add(area);
                    });
                }
                else if (x.CodigoMacroSetor != null && x.CodigoMacroSetor > 0)
                {
                    var coordenadas = _servicoBD.CarregarPorEspecificacoes<MacroSetorCoordenada>(VeiculosGenericoEspecificacao.CarregarMacroSetorCoordenadas(x.CodigoMacroSetor.Value), new Expression<Func<MacroSetorCoordenada, object>>[] { }).OrderBy(y => y.Codigo).ToList();
                    // The macrosector outline is wrapped in a single SetorArea whose Codigo is the
                    // macrosector code, with its coordinates mapped to SetorAreaCoordenada.
                    x.Area.Add(new SetorArea() { Codigo = x.CodigoMacroSetor.Value, Coordenadas = coordenadas.MapearListaPara<SetorAreaCoordenada>().ToList() });
                }
            });

            // Always a list with exactly one Referencias.
            return new List<ObjetoValor.Referencias>() { retorno };
        }

        /// <summary>
        /// Works like ConsultarReferenciasPorCliente but over one company's active sectors, with no
        /// client filter. It also sets CodigoTipo to the sector code. Inside each group only
        /// references whose Descricao contains valor are kept.
        /// </summary>
        public List<ObjetoValor.Referencias> ConsultarReferenciasPorEmpresa(int codigoEmpresa, string valor)
        {
            var referencias = new List<ObjetoValor.ReferenciaForma>();

            List<Setor> setores = _servicoBD.CarregarPorEspecificacoes<Setor>(VeiculosGenericoEspecificacao.CarregarSetoresAtivosEmpresa(codigoEmpresa), new Expression<Func<Setor, object>>[] { }).ToList();
            setores.ForEach(s =>
            {
                var respReferencias = _servicoBD.CarregarPorEspecificacoes<Referencias>(VeiculosGenericoEspecificacao.CarregarReferenciaPorSetor(s.Codigo), new Expression<Func<Referencias, object>>[] { x => x.TipoReferencia }).ToList();

                if (respReferencias.Count > 0)
                {
                    respReferencias.ForEach(r =>
                    {
                        referencias.Add(new ObjetoValor.ReferenciaForma()
                        {
                            CodigoCliente = s.Macrosetor.Cliente.Codigo,
                            RazaoSocial = s.Macrosetor.Cliente.Descricao,
                            Tipo = r.TipoReferencia.Nome,
                            CodigoReferenciaForma = r.Codigo,
                            TipoReferencia = r.TipoReferencia.Codigo,
                            Descricao = r.Descricao,
                            Cidade = string.Empty,
                            Uf = string.Empty,
                            Logradouro = string.Empty,
                            Rua = string.Empty,
                            Numero = string.Empty,
                            Bairro = string.Empty,
                            Cep = string.Empty,
                            Latitude = r.Coordenada?.FirstOrDefault()?.Latitude,
                            Longitude = r.Coordenada?.FirstOrDefault()?.Longitude,
                            Raio = r.Raio,
                            Observacao = r.Observacao,
                            TempoLimiteSemAlarme = r.TempoLimiteSemAlarme,
                            CodigoSetor = r.Setor.Codigo,
                            CodigoMacroSetor = r.Setor.Macrosetor.Codigo,
                            CodigoTipo = s.Codigo
                        });
                    });
                }
            });

            var retorno = new ObjetoValor.Referencias();
            retorno.Cliente = (from x in referencias
                               group x by x.CodigoCliente into x
                               select new ObjetoValor.TiposReferencias()
                               {
                                   Codigo = x.Key.Value,
                                   Descricao = x.FirstOrDefault().Tipo,
                                   Referencias = x.Where(r => r.Descricao.ToUpper().Contains(valor.ToUpper())).ToList()
                               }).ToList();

            retorno.Referencia = (from x in referencias
                                  group x by x.TipoReferencia into x
                                  select new ObjetoValor.TiposReferencias()
                                  {
                                      Codigo = x.Key,
                                      Descricao = x.FirstOrDefault().Tipo,
                                      Referencias = x.Where(r => r.Descricao.ToUpper().Contains(valor.ToUpper())).ToList()
                                  }).ToList();

            var codigosSetores = referencias.Select(x => x.CodigoSetor).Distinct().ToList();
            var codigosMacroSetores = referencias.Select(x => x.CodigoMacroSetor).Distinct().ToList();

            // Areas are loaded for every reference, including those the valor filter left out of
            // the groups, with the same sector-before-macrosector rule.
            referencias.ForEach(x =>
            {
                x.Area = new List<SetorArea>();

                if (x.CodigoSetor != null && x.CodigoSetor > 0)
                {
                    var areas = _servicoBD.CarregarPorEspecificacoes<SetorArea>(VeiculosGenericoEspecificacao.CarregarAreaSetores(x.CodigoSetor.Value), new Expression<Func<SetorArea, object>>[] { }).ToList();
                    areas.ForEach(area =>
                    {
                        var coordenadas = _servicoBD.CarregarPorEspecificacoes<SetorAreaCoordenada>(VeiculosGenericoEspecificacao.CarregarCoordenadaPorArea(area.Codigo), new Expression<Func<SetorAreaCoordenada, object>>[] { }).OrderBy(y => y.Codigo).ToList();
                        area.Coordenadas = coordenadas;
                        x.Area.Add(area);
                    });
                }
                else if (x.CodigoMacroSetor != null && x.CodigoMacroSetor > 0)
                {
                    var coordenadas = _servicoBD.CarregarPorEspecificacoes<MacroSetorCoordenada>(VeiculosGenericoEspecificacao.CarregarMacroSetorCoordenadas(x.CodigoMacroSetor.Value), new Expression<Func<MacroSetorCoordenada, object>>[] { }).OrderBy(y => y.Codigo).ToList();
                    x.Area.Add(new SetorArea() { Codigo = x.CodigoMacroSetor.Value, Coordenadas = coordenadas.MapearListaPara<SetorAreaCoordenada>().ToList() });
                }
            });

            return new List<ObjetoValor.Referencias>() { retorno };
        }
        #endregion

        #region Setor Controlador OData
        /// <summary>
        /// OData read of sectors from the OData specification; no related data is requested for
        /// loading.
        /// </summary>
        public IQueryable<Contexto.VeiculosGenerico.Entidades.Setor> ConsultarSetores(ODataQueryOptions<Contexto.VeiculosGenerico.Entidades.Setor> queryOptions)
        {
            return _servicoBD.CarregarPorEspecificacoes<Contexto.VeiculosGenerico.Entidades.Setor>(
                Dominio.VeiculosGenerico.Especificacao.OData.VeiculosGenericoEspecificacao.CarregarSetores(), new Expression<System.Func<Contexto.VeiculosGenerico.Entidades.Setor, object>>[] { });
        }

        /// <summary>
        /// Runs the query once and gives each loaded sector its areas, with Coordenadas requested
        /// for loading, then returns the query.
        /// </summary>
        public IQueryable<Contexto.VeiculosGenerico.Entidades.Setor> ConsultarSetorPorCodigo(int codigo, ODataQueryOptions<Contexto.VeiculosGenerico.Entidades.Setor> queryOptions)
        {
            IQueryable<Contexto.VeiculosGenerico.Entidades.Setor> lista = _servicoBD.CarregarPorEspecificacoes<Contexto.VeiculosGenerico.Entidades.Setor>(
                Dominio.VeiculosGenerico.Especificacao.OData.VeiculosGenericoEspecificacao.CarregarSetorPorCodigo(codigo), new Expression<System.Func<Contexto.VeiculosGenerico.Entidades.Setor, object>>[] { });
            lista.ToList().ForEach(s =>
            {
                s.Areas = _servicoBD.CarregarPorEspecificacoes<Contexto.VeiculosGenerico.Entidades.SetorArea>(
                Dominio.VeiculosGenerico.Especificacao.VeiculosGenericoEspecificacao.CarregarAreaSetores(s.Codigo), new Expression<System.Func<Contexto.VeiculosGenerico.Entidades.SetorArea, object>>[] { x => x.Coordenadas }).ToList();
            });
            return lista;
        }

        /// <summary>
        /// Same pattern as ConsultarSetorPorCodigo, over the sectors of one company.
        /// </summary>
        public IQueryable<Contexto.VeiculosGenerico.Entidades.Setor> ConsultarSetoresPorEmpresa(int codigoEmpresa, ODataQueryOptions<Contexto.VeiculosGenerico.Entidades.Setor> queryOptions)
        {
            var resp = _servicoBD.CarregarPorEspecificacoes<Contexto.VeiculosGenerico.Entidades.Setor>(Dominio.VeiculosGenerico.Especificacao.OData.VeiculosGenericoEspecificacao.CarregarSetoresEmpresa(codigoEmpresa), new Expression<System.Func<Contexto.VeiculosGenerico.Entidades.Setor, object>>[] { });

            resp.ToList().ForEach(s =>
            {
                s.Areas = _servicoBD.CarregarPorEspecificacoes<Contexto.VeiculosGenerico.Entidades.SetorArea>(
                Dominio.VeiculosGenerico.Especificacao.VeiculosGenericoEspecificacao.CarregarAreaSetores(s.Codigo), new Expression<System.Func<Contexto.VeiculosGenerico.Entidades.SetorArea, object>>[] { x => x.Coordenadas }).ToList();
            });

            return resp;
        }
        #endregion
    }
}
