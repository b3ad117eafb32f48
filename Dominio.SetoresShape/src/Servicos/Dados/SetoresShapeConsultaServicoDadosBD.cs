/*
 * Reads sector, vehicle and tracking data through one injected query service and shapes it into
 * sectors with coordinates, user settings, route history, control-group links and vehicle grid
 * rows. Most methods pass a specification or OData options to the service, or join the queryables
 * it returns with LINQ and materialize them with ToList. The only shared state is the service and
 * a lock object that makes the coordinate loads run one at a time. The detail method builds one
 * grid row from three parts: the grid query, a periodic converted by CriarVeiculoPeriodico and
 * copied by AplicarPeriodico, and the operation and group link queries. The history method walks
 * backwards in time in pages of 50 records, recursing until a distance is covered or no records
 * remain.
 */
using AutoMapper;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Especificacao;
using Dominio.SetoresShape.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace Dominio.SetoresShape.Servicos.Dados
{
    public class SetoresShapeConsultaServicoDadosBD : Contratos.Aplicacao.ISetoresShapeConsultaServicoDados
    {

        /// <summary>
        /// Query service that every method reads through. It is also what the lock below protects
        /// in the parallel coordinate loop.
        /// </summary>
        private readonly InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<Contexto.SetoresShape.DB.ContextoSetoresShape> _servicoBD;
        /// <summary>
        /// Guards the calls to _servicoBD made inside the parallel loop in
        /// CarregarSetoresAreasECoordenadas.
        /// </summary>
        private Object locker = new Object();
        public SetoresShapeConsultaServicoDadosBD(InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<Contexto.SetoresShape.DB.ContextoSetoresShape> servicoBD)
        {
            this._servicoBD = servicoBD;
        }

        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas()
        {
            // ToList materializes the sectors, so the areas changed below are the same objects
            // that are returned. Areas and SetorTipo are passed as the related members to load
            // with each sector.
            List<Setor> setores = _servicoBD.CarregarPorEspecificacoes<Setor>(SetoresShapeEspecificacao.CarregarTodosSetores(), s => s.Areas, s => s.SetorTipo).ToList();

            // Lazy flattening over the materialized list. Setting Coordenadas on an area changes
            // the area held inside setores.
            IEnumerable<SetorArea> areas = setores.SelectMany(s => s.Areas);
            areas.AsParallel().ForAll(a =>
            {
                lock (locker)
                {
                    // Each area gets its own coordinate query, ordered by Codigo. The lock covers
                    // the whole query, so even inside ForAll only one query runs at a time.
                    a.Coordenadas = _servicoBD.CarregarPorEspecificacoes<SetorAreaCoordenada>(SetoresShapeEspecificacao.CarregarCoordenadaPorArea(a.Codigo)).OrderBy(c => c.Codigo).ToList();
                }
            });

            return setores;
        }

        public UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa)
        {
            // Returns the first company-level configuration, or null when none matches.
            return _servicoBD.CarregarPorEspecificacoes<UsuarioConfiguracao>(SetoresShapeEspecificacao.CarregarConfiguracaoEmpresa(codigoEmpresa)).FirstOrDefault();
        }

        public ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa)
        {
            List<UsuarioConfiguracao> configs = _servicoBD.CarregarPorEspecificacoes<UsuarioConfiguracao>(SetoresShapeEspecificacao.CarregarConfiguracaoUsuario(codigoUsuario, codigoEmpresa)).ToList();
            // Only the first matching row is used. A null limit falls back per field:
            // LimiteAgrupamentoVeiculo null and LimiteDeslizeVeiculo 30 give Agrupamento 5 and
            // Deslize 30.
            if (configs.Count > 0)
            {
                UsuarioConfiguracao config = configs.FirstOrDefault();
                return new ConfiguracaoMarker()
                {
                    Agrupamento = config.LimiteAgrupamentoVeiculo == null ? 5 : config.LimiteAgrupamentoVeiculo.Value,
                    Deslize = config.LimiteDeslizeVeiculo == null ? 50 : config.LimiteDeslizeVeiculo.Value
                };
            }
            else
            {
                // With no configuration row at all, both defaults apply: 5 and 50.
                return new ConfiguracaoMarker()
                {
                    Agrupamento = 5,
                    Deslize = 50
                };
            }
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// Collects a vehicle's positions going back from dataHora (or from now) until the summed
        /// distance between consecutive points reaches metros. distancia and rhLast carry the
        /// running total and the last point across recursive calls. Returns the points in ascending
        /// DataHora.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentoHistoricoPorMetros(int metros, int codigoVeiculo, double distancia = 0, int fator = 1, DateTime? dataHora = null, DateTime? dataHoraMax = null, RastreamentoHistorico rhLast = null)
        {
            IQueryable<RastreamentoHistorico> rhs = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            bool stop = false;
            List<RastreamentoHistorico> rHistorico = new List<RastreamentoHistorico>();
            DateTime dt = dataHora == null ? DateTime.Now : dataHora.GetValueOrDefault();

            // A null dataHora means no upper bound. The strict "<" keeps the record that ended the
            // previous page from being fetched again. Each page holds at most the 50 newest
            // remaining records.
            List<RastreamentoHistorico> rs = rhs.Where(r => r.CodigoVeiculo == codigoVeiculo && (dataHora == null || r.DataHora < dataHora)).OrderByDescending(c => c.DataHora).Take(50).ToList();
            if (rs.Count > 0)
            {
                RastreamentoHistorico r1 = rs.First();
                rHistorico.Add(r1);
                dataHora = r1.DataHora;
                if (rhLast != null)
                    distancia = distancia + InfraEstrutura.Util.DistanciaGPS.LeiCosenos(r1.Latitude.Value, r1.Longitude.Value, rhLast.Latitude.Value, (double)rhLast.Longitude.Value);

                rhLast = r1;
                // The first iteration meets r1 itself and adds nothing. Each later record adds its
                // distance from the previous anchor and becomes the new anchor. For example, with
                // metros 100 and points 30 m apart, the total goes 0, 30, 60, 90, 120, so the loop
                // stops after the fifth point.
                foreach (RastreamentoHistorico r in rs)
                {
                    if (r1.Codigo != r.Codigo)
                    {
                        distancia = distancia + InfraEstrutura.Util.DistanciaGPS.LeiCosenos(r1.Latitude.Value, r1.Longitude.Value, r.Latitude.Value, (double)r.Longitude.Value);
                        r1 = r;
                        dataHora = r.DataHora;
                        rHistorico.Add(r);
                        rhLast = r;
                    }
                    // This check also runs on r1's own iteration, so a bridging gap that already
                    // reaches metros ends the page with r1 alone.
                    if (distancia >= metros)
                    {
                        stop = true;
                        break;
                    }
                }
            }
            else
            {
                // No earlier records remain, which ends the recursion.
                stop = true;
            }

            // Recursion happens when the distance is not yet reached. A short page that falls
            // short also recurses once more and then stops on the empty page that follows. Each
            // page adds one stack frame.
            if (distancia < metros && !stop)
            {
                fator++;
                // Passes the oldest DataHora reached as the new upper bound, together with the
                // running distance and that last point.
                IEnumerable<RastreamentoHistorico> result = CarregarRastreamentoHistoricoPorMetros(metros, codigoVeiculo, distancia, fator, dataHora, dataHoraMax, rhLast);
                rHistorico.AddRange(result);
            }
            // The pages are gathered newest first; this sort orders everything, nested results
            // included, from oldest to newest.
            return rHistorico.OrderBy(r => r.DataHora);
        }

        public IEnumerable<GrupoControleVeiculo> CarregarGruposControleVeiculos()
        {
            IQueryable<GruposControleVeiculos> gruposControleVeiculos = _servicoBD.CarregarTodos<GruposControleVeiculos>().AsQueryable();
            IQueryable<GruposControle> gruposControle = _servicoBD.CarregarTodos<GruposControle>().AsQueryable();

            // Inner join that keeps links to groups whose Apagado equals "F". A vehicle in several
            // such groups gives one row per group.
            return (from gv in gruposControleVeiculos
                             join gc in gruposControle on gv.CodigoGrupoControle equals gc.Codigo
                             where gc.Apagado.Equals("F")
                             select new GrupoControleVeiculo
                             {
                                 CodigoGrupoControle = gc.Codigo,
                                 DescricaoGrupoControle = gc.Descricao,
                                 CodigoVeiculo = gv.CodigoVeiculo
                             }).ToList();
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa)
        {
            IQueryable<TipoVeiculo> tiposVeiculos = _servicoBD.CarregarTodos<TipoVeiculo>().AsQueryable();
            // Returned unmaterialized, so the company and Apagado "F" filter runs when the caller
            // enumerates the result.
            return tiposVeiculos.Where(r => r.CodigoEmpresa.Equals(codigoEmpresa) && r.Apagado.Equals("F"));
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
        }

        /// <summary>
        /// One row per active link of a vehicle to a tracking device, without the position; the
        /// caller lays the last periodics over these rows.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            IQueryable<Veiculo> veiculos = _servicoBD.CarregarPorEspecificacoes<Veiculo>(SetoresShapeEspecificacao.CarregarVeiculosAtivos()).AsQueryable();
            return ConsultarVeiculosGrid(veiculos);
        }

        /// <summary>
        /// The last periodic of every vehicle-device link, removed links included, with the
        /// ignition and connection status of the device.
        /// </summary>
        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            // The two selectors name the related data that CriarVeiculoPeriodico reads: the
            // periodic, and the link with its device.
            return _servicoBD.CarregarTodos<VeiculoDispositivoPeriodico>(p => p.RastreamentoPeriodico, p => p.VeiculoDispositivo.Dispositivo)
                .Select(CriarVeiculoPeriodico)
                .ToList();
        }

        /// <summary>
        /// The operations a vehicle is controlled under in its control groups, as the users'
        /// vehicle view reads them. A vehicle in several groups of one operation gives one row per
        /// group; the grid drops the repeats.
        /// </summary>
        public IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos()
        {
            IQueryable<GruposControleVeiculos> gruposControleVeiculos = _servicoBD.CarregarTodos<GruposControleVeiculos>().AsQueryable();
            IQueryable<Operacoes> operacoes = _servicoBD.CarregarTodos<Operacoes>().AsQueryable();

            return (from gv in gruposControleVeiculos
                             join o in operacoes on gv.CodigoOperacoes equals (int?)o.Codigo
                             select new OperacaoVinculadaVeiculo
                             {
                                 CodigoVeiculo = gv.CodigoVeiculo,
                                 CodigoOperacao = o.Codigo,
                                 DescricaoOperacao = o.Descricao
                             }).ToList();
        }

        /// <summary>
        /// The grid row of one vehicle with its position, operations and control groups, built as
        /// the grid builds each row. Null when the vehicle has no active device link.
        /// </summary>
        public VeiculoItemGrid CarregarVeiculosParaGridDetalhes(int codigoVeiculo)
        {
            IQueryable<Veiculo> veiculos = _servicoBD.CarregarPorEspecificacoes<Veiculo>(SetoresShapeEspecificacao.CarregarVeiculoPorCodigo(codigoVeiculo)).AsQueryable();
            // If the vehicle has several link rows that pass the grid query's specification, only
            // the first row is used.
            VeiculoItemGrid veiculo = ConsultarVeiculosGrid(veiculos).FirstOrDefault();
            if (veiculo == null)
                return null;

            List<VeiculoPeriodico> periodicos = _servicoBD.CarregarPorEspecificacoes<VeiculoDispositivoPeriodico>(SetoresShapeEspecificacao.CarregarPeriodicosPorVeiculo(codigoVeiculo), p => p.RastreamentoPeriodico, p => p.VeiculoDispositivo.Dispositivo)
                .Select(CriarVeiculoPeriodico)
                .ToList();

            // The periodic of the row's current link is preferred over periodics from any other
            // link of the same vehicle.
            VeiculoPeriodico periodico = periodicos.FirstOrDefault(p => p.CodigoVeiculoDispositivo == veiculo.CodigoVeiculoDispositivo);
            if (periodico != null)
                AplicarPeriodico(periodico, veiculo);
            else
            {
                // Without a periodic for the current link, the newest position of the vehicle's
                // earlier links is shown.
                VeiculoPeriodico ultimo = periodicos.OrderByDescending(p => p.DataHora).FirstOrDefault();
                // Only time and position are copied here. Speed, odometers and the other periodic
                // fields keep their defaults, and Ignicao and Conectado keep the device values set
                // by ConsultarVeiculosGrid.
                if (ultimo != null)
                {
                    veiculo.DataHora = ultimo.DataHora;
                    veiculo.Latitude = ultimo.Latitude;
                    veiculo.Longitude = ultimo.Longitude;
                }
            }

            // Both link lists are loaded for every vehicle and then filtered in memory down to
            // this one.
            veiculo.OperacoesVinculadasVeiculo = CarregarOperacoesVinculadasVeiculos().Where(o => o.CodigoVeiculo == codigoVeiculo).ToList();
            veiculo.GrupoControle = CarregarGruposControleVeiculos().Where(g => g.CodigoVeiculo == codigoVeiculo).ToList();

            return veiculo;
        }

        /// <summary>
        /// Inner joins: a vehicle appears once for each link row the specification keeps, and is
        /// dropped if its device or type has no match. Ignicao and Conectado come from the device
        /// here, and AplicarPeriodico may overwrite them.
        /// </summary>
        private List<VeiculoItemGrid> ConsultarVeiculosGrid(IQueryable<Veiculo> veiculos)
        {
            IQueryable<VeiculoDispositivo> veiculosDispositivos = _servicoBD.CarregarPorEspecificacoes<VeiculoDispositivo>(SetoresShapeEspecificacao.CarregarVeiculosDispositivos()).AsQueryable();
            IQueryable<Dispositivos> dispositivos = _servicoBD.CarregarPorEspecificacoes<Dispositivos>(SetoresShapeEspecificacao.CarregarDispositivos()).AsQueryable();
            IQueryable<TipoVeiculo> tiposVeiculos = _servicoBD.CarregarTodos<TipoVeiculo>().AsQueryable();

            return (from vd in veiculosDispositivos
                             join v in veiculos on vd.CodigoVeiculo equals v.Codigo
                             join d in dispositivos on vd.CodigoDispositivo equals d.Codigo
                             join t in tiposVeiculos on v.CodigoTipo equals t.Codigo
                             select new VeiculoItemGrid
                             {
                                 CodigoVeiculoDispositivo = vd.Codigo,
                                 CodigoVeiculo = v.Codigo,
                                 CodigoDispositivo = d.Codigo,
                                 CodigoEmpresa = v.CodigoEmpresa,
                                 TipoVeiculo = v.CodigoTipo,
                                 TipoDeVeiculo = t.Descricao,
                                 Identificador = v.Identificador,
                                 Descricao = v.Descricao,
                                 Placa = v.Placa,
                                 NumeroSerie = d.NumeroSerie,
                                 Ignicao = d.StatusIgnicao,
                                 Conectado = d.Conectado
                             }).ToList();
        }

        /// <summary>
        /// Reads RastreamentoPeriodico, VeiculoDispositivo and its Dispositivo without null checks,
        /// so callers must load those related members.
        /// </summary>
        private static VeiculoPeriodico CriarVeiculoPeriodico(VeiculoDispositivoPeriodico veiculoDispositivoPeriodico)
        {
            RastreamentoPeriodico periodico = veiculoDispositivoPeriodico.RastreamentoPeriodico;
            VeiculoDispositivo veiculoDispositivo = veiculoDispositivoPeriodico.VeiculoDispositivo;

            return new VeiculoPeriodico
            {
                Codigo = periodico.Codigo,
                CodigoVeiculoDispositivo = veiculoDispositivoPeriodico.CodigoVeiculoDispositivo,
                CodigoVeiculo = veiculoDispositivo.CodigoVeiculo,
                CodigoDispositivo = veiculoDispositivo.CodigoDispositivo,
                DataHora = periodico.DataHora,
                Latitude = periodico.Latitude,
                Longitude = periodico.Longitude,
                Parado = periodico.Parado,
                Velocidade = periodico.Velocidade,
                Horimetro = periodico.Horimetro,
                Hodometro1 = periodico.Hodometro1,
                Hodometro2 = periodico.Hodometro2,
                Ignicao = veiculoDispositivo.Dispositivo.StatusIgnicao,
                Conectado = veiculoDispositivo.Dispositivo.Conectado
            };
        }

        /// <summary>
        /// Overwrites the row's position, movement, counter and status fields with the periodic's
        /// values. The link, vehicle and device codes and the descriptive fields are left as the
        /// grid query set them.
        /// </summary>
        private static void AplicarPeriodico(VeiculoPeriodico periodico, VeiculoItemGrid veiculo)
        {
            veiculo.Codigo = periodico.Codigo;
            veiculo.DataHora = periodico.DataHora;
            veiculo.Latitude = periodico.Latitude;
            veiculo.Longitude = periodico.Longitude;
            veiculo.Parado = periodico.Parado;
            veiculo.Velocidade = periodico.Velocidade;
            veiculo.Horimetro = periodico.Horimetro;
            veiculo.Hodometro1 = periodico.Hodometro1;
            veiculo.Hodometro2 = periodico.Hodometro2;
            veiculo.Ignicao = periodico.Ignicao;
            veiculo.Conectado = periodico.Conectado;
        }
    }
}
