/*
 * Serves read-only Web API queries for demands, tasks, regions, fiscals, vehicles and their lookup
 * tables. Most actions pass query-string parameters straight to the injected
 * IDemandaTarefaConsultaServicoDados. Lists of codes arrive as one delimited string and are split
 * into integers before the call, with commas or semicolons depending on the action.
 * RelatorioDemanda and RelatorioTarefa load records plus several per-company lookup tables, join
 * them in memory into report rows, and then fill derived fields on each row. These fields include
 * collaborator entry/exit pairs, measurement totals, photo lists and the region's fiscal.
 */
namespace Area.DemandaTarefa.Controllers.Api
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Controllers;

    using Dominio.DemandaTarefa.ObjetoValor;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.Requisicao;
    using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
    using Contexto.DemandaTarefa.Entidades;
    using Dominio.DemandaTarefa.Contratos.Dados;
	using Dominio.DemandaTarefa.Contratos.Servicos;
    using InfraEstrutura;
    using InfraEstrutura.Contratos.Armazenadores;
    using InfraEstrutura.Contratos.Geradores;
    using InfraEstrutura.Contratos.Loggers;
    using InfraEstrutura.Contratos.Translators;
    using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
    using Dominio.DemandaTarefa.Enumeradores;
    using InfraEstrutura.Geral;

    public class ConsultaController : ApiController
    {
        /// <summary>
        /// Every action reads through this one service instance, supplied by the constructor; the
        /// controller holds no other state between calls.
        /// </summary>
        readonly IDemandaTarefaConsultaServicoDados _servico;

        /// <summary>
        /// The Web API dependency resolver must know IDemandaTarefaConsultaServicoDados to build
        /// this controller, since there is no parameterless constructor.
        /// </summary>
        public ConsultaController(IDemandaTarefaConsultaServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// Like most actions here, this is a plain passthrough: codigoEmpresa binds from the query
        /// string by name, and the service result is serialized unchanged.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarUsuarioPorEmpresa")]
        public IEnumerable<Fiscal> CarregarUsuarioPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarUsuarioPorEmpresa(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarNivelAcesso")]
        public IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
        {
            return _servico.CarregarNivelAcesso(codigoEmpresa, codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarEmpresas")]
        public IEnumerable<Empresa> CarregarEmpresas()
        {
            return _servico.CarregarEmpresas();
        }

        [HttpGet]
        [ActionName("TemConfiguracaoEmpresa")]
        public bool TemConfiguracaoEmpresa(int codigoEmpresa)
        {
            return _servico.TemConfiguracaoEmpresa(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarMacroSetores")]
        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return _servico.CarregarMacroSetores(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarRegioes")]
        public IEnumerable<Regiao> CarregarRegioes(int codigoEmpresa)
        {
            return _servico.CarregarRegioes(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarSetores")]
        public IEnumerable<Setor> CarregarSetores(int codigoEmpresa)
        {
            return _servico.CarregarSetores(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarBairros")]
        public IEnumerable<Bairro> CarregarBairros(int codigoEmpresa)
        {
            return _servico.CarregarBairros(codigoEmpresa);
        }

        /// <summary>
        /// The EmCache actions call their own EmCache service methods, separate from the plain ones
        /// above. RelatorioDemanda reuses these same methods for its lookup tables.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarMacroSetoresEmCache")]
        public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa)
        {
            return _servico.CarregarMacroSetoresEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarRegioesEmCache")]
        public IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa)
        {
            return _servico.CarregarRegioesEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarSetoresEmCache")]
        public IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa)
        {
            return _servico.CarregarSetoresEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarBairrosEmCache")]
        public IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa)
        {
            return _servico.CarregarBairrosEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarFiscaisEmCache")]
        public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
        {
            return _servico.CarregarFiscaisEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarEquipesEmCache")]
        public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
        {
            return _servico.CarregarEquipesEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTiposServicosEmCache")]
        public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
        {
            return _servico.CarregarTiposServicosEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarSubTiposServicosEmCache")]
        public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
        {
            return _servico.CarregarSubTiposServicosEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarUnidadesMedidaEmCache")]
        public IEnumerable<Medidas> CarregarUnidadesMedidaEmCache(int codigoEmpresa)
        {
            // Named for units of measure, this action reads CarregarMedidasEmCache. That is the
            // same Medidas source RelatorioDemanda uses to append unit descriptions to
            // measurements.
            return _servico.CarregarMedidasEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTiposFiscaisEmCache")]
        public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
        {
            return _servico.CarregarTiposFiscaisEmCache(codigoEmpresa);
        }

 
        [HttpGet]
        [ActionName("CarregarDemandas")]
        public IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa)
        {
            return _servico.CarregarDemandas(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarDemandasPorDataAbertura")]
        public IEnumerable<GridDemanda> CarregarDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // dataInicial and dataFinal bind from the query string as DateTime and reach the
            // service as given. The controller does not check their order.
            return _servico.CarregarDemandasPorDataAbertura(codigoEmpresa, dataInicial, dataFinal);
        }

        [HttpGet]
        [ActionName("CarregarDemandasPorDataTermino")]
        public IEnumerable<GridDemanda> CarregarDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarDemandasPorDataTermino(codigoEmpresa, dataInicial, dataFinal);
        }

        [HttpGet]
        [ActionName("CarregarDetalheDemanda")]
        public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
        {
            return _servico.CarregarDetalheDemanda(codigoDemanda);
        }

        [HttpGet]
        [ActionName("CarregarFotosDemanda")]
        public IEnumerable<DemandaApontamentoFoto> CarregarFotosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarFotosDemanda(codigoDemanda, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarFotosTarefa")]
        public IEnumerable<TarefaApontamentoFoto> CarregarFotosTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarFotosTarefa(codigoTarefa, codigoEmpresa);
        }
         
        [HttpGet]
        [ActionName("CarregarDemandasPorBairro")]
        public IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            return _servico.CarregarDemandasPorBairro(codigoBairro, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTarefasPorBairro")]
        public IEnumerable<Tarefa> CarregarTarefasPorBairro(int codigoBairro)
        {
            return _servico.CarregarTarefasPorBairro(codigoBairro);
        }


        [HttpGet]
        [ActionName("CarregarTarefasPorBairros")]
        public IEnumerable<Tarefa> CarregarTarefasPorBairros(string codigoBairro, int codigoRegiao)
        {
            // Bairro codes come comma separated, and every item goes to int.Parse with no
            // filtering. An empty item, as in "3,,4" or a trailing comma, throws FormatException.
            // codigoRegiao is passed through unchanged.
            return _servico.CarregarTarefasPorBairros(codigoBairro.Split(',').Select(x => int.Parse(x)).ToList(), codigoRegiao);
        }

        [HttpGet]
        [ActionName("CarregarTarefas")]
        public IEnumerable<GridTarefa> CarregarTarefas(int codigoEmpresa)
        {
            return _servico.CarregarTarefas(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTarefasPorPeriodo")]
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarTarefasPorPeriodo(codigoEmpresa, dataInicial, dataFinal);
        }

        [HttpGet]
        [ActionName("CarregarTarefasPorPeriodoFim")]
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarTarefasPorPeriodoFim(codigoEmpresa, dataInicial, dataFinal);
        }

        [HttpGet]
        [ActionName("CarregarGridTarefaPorCodigo")]
        public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarGridTarefaPorCodigo(codigoTarefa, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarGridDemandaPorCodigo")]
        public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarGridDemandaPorCodigo(codigoDemanda, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("RelatorioDemanda")]
        public IEnumerable<RelatorioDemanda> RelatorioDemanda(string listaDemandas, int codigoEmpresa)
        {
            // Splits the comma list and drops empty items, so "4,,7," gives [4, 7] and an empty
            // string gives no codes. Any other non-numeric item makes int.Parse throw
            // FormatException.
            var lDemandas = listaDemandas.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();

            // Demandas are fetched by code alone. codigoEmpresa only selects the lookup tables
            // loaded next, which the in-memory joins below match mostly by CodigoGrupo.
            IEnumerable<Demanda> demandas = _servico.CarregarRelatorioDemandas(lDemandas);
            IEnumerable<TipoServico> tiposDemanda = _servico.CarregarTiposServicosEmCache(codigoEmpresa);
            IEnumerable<SubTipoServico> subtiposDemanda = _servico.CarregarSubTiposServicosEmCache(codigoEmpresa);
            IEnumerable<MacroSetor> macrosetores = _servico.CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Regiao> regioes = _servico.CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Setor> setores = _servico.CarregarSetoresEmCache(codigoEmpresa);
            IEnumerable<Bairro> bairros = _servico.CarregarBairrosEmCache(codigoEmpresa);
            // Fiscais enter the joins only as a left join. They are searched again for each
            // apontamento to name its fiscal.
            IEnumerable<Fiscal> fiscais = _servico.CarregarFiscaisEmCache(codigoEmpresa);
            // Medidas is not joined. It is searched by CodigoGrupo to append a unit description to
            // each measurement, as in "3 m".
            IEnumerable<Medidas> medidas = _servico.CarregarMedidasEmCache(codigoEmpresa);
            // Users are matched on Codigo rather than CodigoGrupo and supply the Responsavel name.
            IEnumerable<Usuario> usuarios = _servico.CarregarUsuariosSistemaPorEmpresa(codigoEmpresa);

            // Inner joins link each demanda to its tipo, subtipo, macrosetor, região, setor and
            // bairro, and to its responsible user. A demanda lacking any match is left out, and a
            // code present twice in a table duplicates rows. The fiscal is a left join through
            // GroupJoin and DefaultIfEmpty, so a missing one gives an empty name. The demanda's
            // Latitude and Longitude must have values; millionths of a degree are scaled, so
            // -23550000 becomes -23.55. Origem "S" maps to Sala de Monitoramento and anything else
            // to Responsável. Only photos marked Relatorio Sim are kept, and collaborators are
            // sorted by DataHora.
            var relatorioDemandas = demandas
                .Join(tiposDemanda, demanda => demanda.CodigoTipoServico, tipo => tipo.CodigoGrupo, (d, t) => new { d = d, t = t })
                .Join(subtiposDemanda, a => a.d.CodigoSubTipoServico, st => st.CodigoGrupo, (a, st) => new { d = a.d, t = a.t, st = st })
                .Join(macrosetores, a => a.d.CodigoMacroSetor, ms => ms.CodigoGrupo, (a, ms) => new { d = a.d, t = a.t, st = a.st, ms = ms })
                .Join(regioes, a => a.d.CodigoRegiao, rg => rg.CodigoGrupo, (a, rg) => new { d = a.d, t = a.t, st = a.st, ms = a.ms, rg = rg })
                .Join(setores, a => a.d.CodigoSetor, s => s.CodigoGrupo, (a, s) => new { d = a.d, t = a.t, st = a.st, ms = a.ms, rg = a.rg, s = s })
                .Join(bairros, a => a.d.CodigoBairro, b => b.CodigoGrupo, (a, b) => new { d = a.d, t = a.t, st = a.st, ms = a.ms, rg = a.rg, s = a.s, b = b })
                .Join(usuarios, a => a.d.CodigoResponsavel, u => u.Codigo, (a, u) => new { d = a.d, t = a.t, st = a.st, ms = a.ms, rg = a.rg, s = a.s, b = a.b, u = u })
                .GroupJoin(fiscais, a => a.d.CodigoFiscal, f => f.CodigoGrupo, (a, fLeftJoin) => new { a = a, fLeftJoin = fLeftJoin })
                .SelectMany((a) => a.fLeftJoin.DefaultIfEmpty(), (a, f) => new RelatorioDemanda()
                {
                    Codigo = a.a.d.Codigo,
                    NomeSolicitante = a.a.d.NomeSolicitante,
                    EmailSolicitante = a.a.d.EmailSolicitante,
                    TelefoneSolicitante = a.a.d.TelefoneSolicitante,
                    DataAbertura = a.a.d.DataAbertura.HasValue ? string.Format("{0:dd/MM/yy}", a.a.d.DataAbertura.Value) : "__/__/____",
                    HoraAbertura = a.a.d.DataAbertura.HasValue ? string.Format("{0:HH}h{0:mm}", a.a.d.DataAbertura.Value) : "00h00",
                    DataFechamento = a.a.d.DataFechamento.HasValue ? string.Format("{0:dd/MM/yy}", a.a.d.DataFechamento.Value) : "__/__/____",
                    HoraFechamento = a.a.d.DataFechamento.HasValue ? string.Format("{0:HH}h{0:mm}", a.a.d.DataFechamento.Value) : "00h00",
                    Latitude = a.a.d.Latitude.Value / 1000000d,
                    Longitude = a.a.d.Longitude.Value / 1000000d,
                    Status = a.a.d.NomeStatus,
                    Observacao = a.a.d.Observacao,
                    Endereco = a.a.d.Endereco,
                    TipoDemanda = a.a.t.Descricao,
                    SubTipoDemanda = a.a.st.Descricao,
                    MacroSetor = a.a.ms.Descricao,
                    Regiao = a.a.rg.Descricao,
                    Setor = a.a.s.Descricao,
                    Bairro = a.a.b.Descricao,
                    CodigoRegiao = a.a.rg.CodigoGrupo,
                    Origem = a.a.d.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável",
                    CodigoResponsavel = a.a.d.CodigoResponsavel,
                    CodigoFiscal = a.a.d.CodigoFiscal,
                    Fiscal = f == null ? "" : f.Descricao,
                    Responsavel = a.a.u.Nome,
                    Apontamentos = a.a.d.ApontamentoDemandas.Select(dd => new ApontamentoObservacaoDemanda
                    {
                        Codigo = dd.Codigo,
                        CodigoFiscal = dd.CodigoFiscal,
                        Data = dd.Data,
                        Fiscal = "",
                        Observacao = dd.Observacao,
                        Latitude = dd.Longitude.HasValue ? dd.Latitude.Value / 1000000d : (double?)0,
                        Longitude = dd.Longitude.HasValue ? dd.Longitude.Value / 1000000d : (double?)0,
                        Endereco = dd.Endereco,
                        Medida = dd.Medida,
                        CodigoMedida = dd.CodigoMedida,
                        MedidaFormatada = dd.Medida.ToString() + " " + medidas.FirstOrDefault(y => y.CodigoGrupo == dd.CodigoMedida)?.Descricao,
                        Fotos = dd.FotoDemandas.Where(x => x.Relatorio == Contexto.DemandaTarefa.Tipos.TiposLogicos.Sim)?.Select(ft => new FotosRelatorioDemanda()
                        {
                            Codigo = ft.Codigo,
                            CodigoDemanda = a.a.d.Codigo,
                            Data = string.Format("{0:dd/MM/yy} - {0:HH}h{0:mm}", ft.Data),
                            Endereco = ft.Endereco,
                            Latitude = ft.Latitude/1000000d,
                            Longitude = ft.Longitude/1000000d,
                            Url = ft.Url
                        })?.ToList()
                    })?.ToList(),
                    Colaboradores = a.a.d.ColaboradoresDemanda.Select(x => new ColaboradoresRelatorioDemanda() {
                        Codigo = x.Codigo,
                        Matricula = x.MatriculaColaborador,
                        Nome = x.NomeColaborador,
                        DataHora = x.DataHora,
                        Tipo = (Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador)x.TipoAcao
                    }).OrderBy(x => x.DataHora).ToList()
            }).ToList();

            // The rows are already materialized by ToList, so the changes made to each one in this
            // loop reach the returned list.
            foreach (RelatorioDemanda demanda in relatorioDemandas)
            {
                if (demanda.Colaboradores.Any())
                {
                    // Entradas and saídas are lazy filters over the collaborator list sorted by
                    // DataHora, so both keep that time order when searched.
                    var entradas = demanda.Colaboradores.Where(x => x.Tipo == Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador.Entrada);
                    var saidas = demanda.Colaboradores.Where(x => x.Tipo == Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador.Saida);

                    // The rebuilt list keeps one item per entrada and none for the saídas. Tipo is
                    // not copied, and an entrada with no later saída keeps DataHoraExlusao null.
                    var listaAux = new List<ColaboradoresRelatorioDemanda>();

                    foreach (var item in entradas)
                    {
                        // FirstOrDefault finds the earliest later exit for the same matricula,
                        // because the list is sorted. Entries at 08h00 and 13h00 with exits at
                        // 12h00 and 17h00 pair as 08h00–12h00 and 13h00–17h00. Two entries before
                        // a single exit both receive that exit.
                        var saida = saidas.FirstOrDefault(x => x.Matricula.Equals(item.Matricula) && x.DataHora > item.DataHora);

                        listaAux.Add(new ColaboradoresRelatorioDemanda() { Codigo = item.Codigo, Nome = item.Nome, DataHora = item.DataHora, DataHoraExlusao = saida?.DataHora, Matricula = item.Matricula });
                    }

                    demanda.Colaboradores = listaAux;
                }

                // Measurements are built from the source entity's ApontamentoDemandas, found again
                // by Codigo. Count() runs the query once just to test whether any exist.
                var apontamentos = demandas.Where(x => x.Codigo == demanda.Codigo).SelectMany(x => x.ApontamentoDemandas);

                if (apontamentos != null && apontamentos.Count() > 0)
                {
                    // Only apontamentos with a unit code and a positive Medida count, newest
                    // first. Coordenadas joins the two scaled values with a comma, using the
                    // current culture's decimal separator, and a missing value becomes 0. Medicao
                    // appends the unit description, e.g. 3 and "m" give "3 m". The query is lazy,
                    // so Any and the GroupBy below each run it again.
                    var quantitativos = apontamentos.Where(x => x.CodigoMedida.HasValue && x.Medida > 0).OrderByDescending(y => y.Data).Select(x => new MedidasRelatorioDemanda()
                    {
                        Codigo = x.Codigo,
                        Endereco = x.Endereco,
                        DataHora = x.Data,
                        Coordenadas = (x.Latitude.HasValue ? (x.Latitude.Value / 1000000d) : 0) + "," + (x.Longitude.HasValue ? (x.Longitude.Value / 1000000d) : 0),
                        Medida = x.Medida,
                        Medicao = x.Medida.ToString() + " " + medidas.FirstOrDefault(y => y.CodigoGrupo == x.CodigoMedida)?.Descricao,
                        Tipo = x.CodigoMedida
                    });

                    if (quantitativos.Any())
                    {
                        // Groups by unit code (Tipo) and totals Medida per unit: 3 m and 2 m give
                        // ValorTotal 5 and ValorFormatado "5 m". Groups are ordered by their
                        // newest DataHora. When nothing qualifies, Quantitativos is not assigned
                        // here.
                        demanda.Quantitativos = quantitativos
                            .GroupBy(x => x.Tipo).Select(x => new QuantitativosRelatorioDemanda()
                            {
                                Medidas = x.ToList(),
                                ValorTotal = x.Sum(y => y.Medida),
                                ValorFormatado = x.Sum(y => y.Medida).ToString() + " " + medidas.FirstOrDefault(y => y.CodigoGrupo == x.Key)?.Descricao
                            }).OrderByDescending(x => x.Medidas.Max(y => y.DataHora)).ToList();
                    }
                }

                // Counts the kept photos across all apontamentos. Two apontamentos with 1 and 3
                // report photos give "Registros Fotográficos (4)".
                demanda.TextoFotos = string.Format("Registros Fotográficos ({0})", demanda.Apontamentos.Sum(x => x.Fotos.Count));

                // Only rows with a positive region code look up that region's fiscals.
                // FiscalRegiao takes the description of the first fiscal the service returns.
                if (demanda.CodigoRegiao > 0)
                {
                    var listaFiscais = _servico.CarregarVinculacao_Fiscal_Regiao(codigoEmpresa, demanda.CodigoRegiao);

                    if (listaFiscais != null && listaFiscais.Count() > 0)
                    {
                        var fisc = listaFiscais.FirstOrDefault();

                        if (fisc != null)
                            demanda.FiscalRegiao = fisc.Descricao;
                    }
                }

                // The lambda below captures i, so it numbers apontamentos 1, 2, 3… across the
                // whole ForEach in ascending Codigo order. For codes 40, 12 and 25, the result is
                // 12→1, 25→2 and 40→3.
                int i = 0;

                // ToList copies only the ordering: its items are the row's own apontamento
                // objects, so setting Apontamento and Fiscal changes the report.
                demanda.Apontamentos.OrderBy(x => x.Codigo).ToList().ForEach(x => {
                    x.Apontamento = ++i;

                    // Each quantitativo medida keeps the Codigo of the apontamento it came from,
                    // so matching on Codigo copies that apontamento's sequence number into it.
                    // Apontamentos without a measure match nothing.
                    if (demanda.Quantitativos != null && demanda.Quantitativos.Count > 0)
                        demanda.Quantitativos.ForEach(q => {
                            if(q.Medidas.FirstOrDefault(m => m.Codigo == x.Codigo) != null)
                                q.Medidas.FirstOrDefault(m => m.Codigo == x.Codigo).Apontamento = x.Apontamento;
                        });

                    // The fiscal's name comes from the company's fiscais table; an unknown
                    // CodigoFiscal leaves an empty name.
                    var fiscal = fiscais.FirstOrDefault(y => y.CodigoGrupo == x.CodigoFiscal);
                    x.Fiscal = fiscal != null ? fiscal.Descricao : "";
                });
            }

            // Join and SelectMany keep the outer sequence's order, so rows follow the order in
            // which the service returned the demandas.
            return relatorioDemandas;
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_MacroSetor_Regiao")]
        public IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            // The Vinculacao actions pass the company code and a parent code, codigoGrupoPai, and
            // return whatever the service links to that parent. The controller only forwards both
            // codes.
            return _servico.CarregarVinculacao_MacroSetor_Regiao(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_Regiao_Setor")]
        public IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Regiao_Setor(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_Setor_Bairro")]
        public IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Setor_Bairro(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_TipoServico_SubTipoServico")]
        public IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_TipoServico_SubTipoServico(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_TipoServico_Medidas")]
        public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_TipoServico_Medidas(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_Bairro_Fiscal")]
        public IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Bairro_Fiscal(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_Fiscal_Bairro")]
        public IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Fiscal_Bairro(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_Bairro_Equipe")]
        public IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Bairro_Equipe(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarVinculacao_Equipe_Fiscal")]
        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Equipe_Fiscal(codigoEmpresa, codigoGrupoPai);
        }

        [HttpGet]
        [ActionName("CarregarDetalheTarefa")]
        public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
        {
            return _servico.CarregarDetalheTarefa(codigoApontamento, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarLogotipoEmpresa")]
        public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarLogotipoEmpresa(codigoEmpresa);
        }

        /// <summary>
        /// Two actions share the name CarregarApontamentosTarefa, and Web API chooses by the query
        /// parameters present. With codigoSetor it selects this one; with only codigoTarefa it
        /// selects the overload below, which returns a list instead of a TarefaApontamentos.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarApontamentosTarefa")]
        public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
        {
            return _servico.CarregarApontamentosTarefa(codigoTarefa, codigoSetor);
        }

        [HttpGet]
        [ActionName("CarregarApontamentosTarefa")]
        public IEnumerable<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            return _servico.CarregarApontamentosTarefa(codigoTarefa);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoAlteracoesTarefa")]
        public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarHistoricoAlteracoesTarefa(codigoTarefa, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoAlteracoesDemanda")]
        public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarHistoricoAlteracoesDemanda(codigoDemanda, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("RelatorioDemandaExcel")]
        public IEnumerable<RelatorioDemandaExcel> RelatorioDemandaExcel(int codigoEmpresa, string listaDemandas)
        {
            // Parses the list the same way as RelatorioDemanda, dropping empty items. The Excel
            // rows themselves are built by the service.
            var lDemandas = listaDemandas.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();

            return _servico.CarregarRelatorioDemandasExcel(codigoEmpresa, lDemandas);
        }

        [HttpGet]
        [ActionName("RelatorioTarefa")]
        public IEnumerable<RelatorioTarefa> RelatorioTarefa(string listaTarefas, int codigoEmpresa)
        {
            // Same comma parsing as RelatorioDemanda: empty items are dropped and non-numeric ones
            // throw FormatException.
            var lTarefas = listaTarefas.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();

            // Tarefas are fetched by code alone. codigoEmpresa only selects the lookup tables
            // loaded after them.
            IEnumerable<Tarefa> tarefas = _servico.RelatorioTarefa(lTarefas);
            IEnumerable<Equipe> equipes = _servico.CarregarEquipesEmCache(codigoEmpresa);
            IEnumerable<Regiao> regioes = _servico.CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Fiscal> fiscais = _servico.CarregarFiscaisEmCache(codigoEmpresa);
            IEnumerable<SubTipoServico> subtiposTarefa = _servico.CarregarSubTiposServicosEmCache(codigoEmpresa);
            IEnumerable<Bairro> bairros = _servico.CarregarBairrosEmCache(codigoEmpresa);
            IEnumerable<MacroSetor> macrosetores = _servico.CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Setor> setores = _servico.CarregarSetoresEmCache(codigoEmpresa);
            // Units and service types come from CarregarTabelaVertical rather than the EmCache
            // methods. Both are materialized to lists and searched once per apontamento below.
            List<Medidas> medidas = _servico.CarregarTabelaVertical<Medidas>(codigoEmpresa, TabelasDemandaTarefa.TB_MEDIDA, "Codigo").ToList();
            List<TipoServico> tiposTarefa = _servico.CarregarTabelaVertical<TipoServico>(codigoEmpresa, TabelasDemandaTarefa.TB_TIPOSERVICO, "Codigo").ToList();

            // Inner joins link each tarefa to its equipe, região, bairro, setor and macrosetor, so
            // a tarefa lacking any match is dropped. The fiscal is a left join, giving
            // string.Empty when none matches. Tipo and subtipo are not joined here; they are
            // looked up per photo below. Missing dates show "__/__/__" and times "00h00".
            // Collaborators are sorted by DataHora for the pairing step.
            List<RelatorioTarefa> relatorioTarefas = tarefas
                .Join(equipes, t => t.CodigoEquipe, e => e.CodigoGrupo, (t, e) => new { t = t, e = e })
                .Join(regioes, a => a.t.CodigoRegiao, rg => rg.CodigoGrupo, (a, rg) => new { t = a.t, e = a.e, rg = rg })
                .Join(bairros, a => a.t.CodigoBairro, b => b.CodigoGrupo, (a, b) => new { t = a.t, e = a.e, rg = a.rg, b = b })
                .Join(setores, a => a.t.CodigoSetor, s => s.CodigoGrupo, (a, s) => new { t = a.t, e = a.e, rg = a.rg, b = a.b, s = s })
                .Join(macrosetores, a => a.t.CodigoMacroSetor, ms => ms.CodigoGrupo, (a, ms) => new { t = a.t, e = a.e, rg = a.rg, b = a.b, s = a.s, ms = ms })
                .GroupJoin(fiscais, a => a.t.CodigoFiscal, f => f.CodigoGrupo, (a, fLeftJoin) => new { a = a, fLeftJoin = fLeftJoin })
                .SelectMany((a) => a.fLeftJoin.DefaultIfEmpty(), (a, f) => new RelatorioTarefa()
                {
                    Codigo = a.a.t.Codigo,
                    DataInicio = a.a.t.DataHoraInicio.HasValue ? string.Format("{0:dd/MM/yy}", a.a.t.DataHoraInicio.Value) : "__/__/__",
                    HoraInicio = a.a.t.DataHoraInicio.HasValue ? string.Format("{0:HH}h{0:mm}", a.a.t.DataHoraInicio.Value) : "00h00",
                    DataFim = a.a.t.DataHoraFim.HasValue ? string.Format("{0:dd/MM/yy}", a.a.t.DataHoraFim.Value) : "__/__/__",
                    HoraFim = a.a.t.DataHoraFim.HasValue ? string.Format("{0:HH}h{0:mm}", a.a.t.DataHoraFim.Value) : "00h00",
                    Fiscal = f != null ? f.Descricao : string.Empty,
                    Equipe = a.a.e.Descricao,
                    Regiao = a.a.rg.Descricao,
                    Bairro = a.a.b.Descricao,
                    MacroSetor = a.a.ms.Descricao,
                    Setor = a.a.s.Descricao,
                    Status = a.a.t.NomeStatus,
                    CodigoRegiao = a.a.rg.CodigoGrupo,
                    ColaboradoresTarefa = a.a.t.ColaboradoresTarefa.Select(x => new ColaboradoresRelatorioTarefa()
                    {
                        Codigo = x.Codigo,
                        DataHora = x.DataHora,
                        Matricula = x.MatriculaColaborador,
                        Nome = x.NomeColaborador,
                        Tipo = (Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador)x.TipoAcao
                    }).OrderBy(x => x.DataHora).ToList()
                }).ToList();

            // Each row is completed in place. The region's fiscal list is fetched for every row,
            // whatever its CodigoRegiao.
            foreach (RelatorioTarefa tarefa in relatorioTarefas)
            {
                var listaFiscais = _servico.CarregarVinculacao_Fiscal_Regiao(codigoEmpresa, tarefa.CodigoRegiao);

                // This is the same entry/exit pairing as in RelatorioDemanda. Each Entrada gets
                // the earliest later Saida of the same matricula as DataHoraExlusao, and the
                // saídas drop out of the list.
                if (tarefa.ColaboradoresTarefa.Any())
                {
                    var entradas = tarefa.ColaboradoresTarefa.Where(x => x.Tipo == Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador.Entrada);
                    var saidas = tarefa.ColaboradoresTarefa.Where(x => x.Tipo == Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador.Saida);

                    var listaAux = new List<ColaboradoresRelatorioTarefa>();

                    foreach (var item in entradas)
                    {
                        var saida = saidas.FirstOrDefault(x => x.Matricula.Equals(item.Matricula) && x.DataHora > item.DataHora);

                        listaAux.Add(new ColaboradoresRelatorioTarefa() { Codigo = item.Codigo, Nome = item.Nome, DataHora = item.DataHora, DataHoraExlusao = saida?.DataHora, Matricula = item.Matricula });
                    }

                    tarefa.ColaboradoresTarefa = listaAux;
                }

                // FiscalRegiao takes the first fiscal returned for the region. It stays unset when
                // the list is null or empty.
                if (listaFiscais != null && listaFiscais.Count() > 0)
                    tarefa.FiscalRegiao = listaFiscais.FirstOrDefault().Descricao;

                // Fotos is rebuilt from scratch with one entry per apontamento that has photos.
                // Each entry uses only that apontamento's first photo, with coordinates scaled
                // from millionths of a degree.
                tarefa.Fotos = new List<FotosRelatorioTarefa>();

                // Apontamentos are read from the source Tarefa entities whose Codigo matches this
                // row.
                var apontamentos = tarefas.Where(r => r.Codigo == tarefa.Codigo).SelectMany(x => x.ApontamentoTarefas);

                foreach (TarefaApontamento ap in apontamentos)
                {
                    if (ap.FotoTarefas != null && ap.FotoTarefas.Count > 0)
                    {
                        FotosRelatorioTarefa foto = new FotosRelatorioTarefa();

                        foto.Codigo = ap.FotoTarefas.FirstOrDefault().Codigo;
                        foto.Latitude = ap.FotoTarefas.FirstOrDefault().Latitude / 1000000d;
                        foto.Longitude = ap.FotoTarefas.FirstOrDefault().Longitude / 1000000d;
                        foto.ApontamentoData = ap.Data;
                        foto.ApontamentoEndereco = ap.FotoTarefas.FirstOrDefault().Endereco;
                        foto.Url = ap.FotoTarefas.FirstOrDefault().Url;
                        foto.CodigoTarefa = ap.CodigoTarefa;

                        // Medida is nullable. Only a positive value sets MedidaValor and the unit
                        // description, so an apontamento without one leaves MedidaValor null.
                        if (ap.Medida != null && ap.Medida > 0)
                        {
                            foto.MedidaValor = ap.Medida;
                            foto.UnidadeMedida = medidas.FirstOrDefault(x => x.CodigoGrupo == ap.CodigoMedida)?.Descricao;
                        }

                        // An unknown CodigoTipoServico leaves TipoServico null.
                        foto.TipoServico = tiposTarefa.FirstOrDefault(x => x.CodigoGrupo == ap.CodigoTipoServico)?.Descricao;

                        // SubTipoServico becomes empty when no subtipo matches, and stays unset
                        // when the subtipo table is null or empty.
                        if (subtiposTarefa != null && subtiposTarefa.Any())
                        {
                            var st = subtiposTarefa.FirstOrDefault(r => r.CodigoGrupo == ap.CodigoSubTipoServico);

                            foto.SubTipoServico = st?.Descricao ?? string.Empty;
                        }

                        foto.Observacao = ap.Observacao;
                        tarefa.Fotos.Add(foto);
                    }

                    // ListaResumoTarefa is rebuilt after each apontamento, so after the loop it
                    // covers all photos. Sum over the nullable MedidaValor skips nulls, and the
                    // summary is set only when some measure is positive. Photos group by service
                    // type and unit: Poda 3 m plus Poda 2 m gives "Poda" with "5 m".
                    if (tarefa.Fotos.Sum(x => x.MedidaValor) > 0)
                        tarefa.ListaResumoTarefa = tarefa.Fotos.GroupBy(x => new { x.TipoServico, x.UnidadeMedida }).Select(x => new ResumoRelatorioTarefa() { ApontamentoServico = x.Key.TipoServico, ApontamentoMedicaoTotal = x.Sum(y => y.MedidaValor).ToString() + " " + x.Key.UnidadeMedida }).ToList();
                }
            }

            return relatorioTarefas;
        }

        [HttpGet]
        [ActionName("RelatorioTarefaExcel")]
        public IEnumerable<RelatorioTarefaExcel> RelatorioTarefaExcel(int codigoEmpresa, string listaTarefas)
        {
            // Same comma parsing as RelatorioTarefa; the Excel rows come from the service.
            var lTarefas = listaTarefas.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();
            return _servico.CarregarRelatorioTarefaExcel(codigoEmpresa, lTarefas);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosEmpresa")]
        public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarVeiculosEmpresa(codigoEmpresa);
        }


        [HttpGet]
        [ActionName("CarregarFormaPorEntidade")]
        public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
        {
            return _servico.CarregarFormaPorEntidade(codigoGrupo);
        }


        [HttpGet]
        [ActionName("CarregarUltimaPosicaoVeiculo")]
        public VeiculoPosicao CarregarUltimaPosicaoVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoUltimaPosicaoStatus(codigoVeiculo);
        }

        [HttpGet]
        [ActionName("CarregarIconeVeiculo")]
        public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
        {
            return _servico.CarregarIconeVeiculo(codigoTipo);
        }

        [HttpGet]
        [ActionName("CarregarUltimaPosicaoListaVeiculos")]
        public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(string veiculos)
        {
            // Vehicle codes are separated by semicolons, not commas. Empty items are skipped, so
            // "5;9;" gives [5, 9], and Convert.ToInt32 throws FormatException on any other
            // non-numeric item.
            List<int> codigos = new List<int>();

            foreach (string item in veiculos.Split(';'))
            {
                if (item != "")
                    codigos.Add(Convert.ToInt32(item));
            }

            return _servico.CarregarUltimaPosicaoListaVeiculos(codigos);
        }


        /// <summary>
        /// Being a POST, this action binds the code list from the request body, as a JSON array
        /// such as [3, 8].
        /// </summary>
        [HttpPost]
        [ActionName("CarregarListaFormasPorEntidades")]
        public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> codigos)
        {
            return _servico.CarregarListaFormasPorEntidades(codigos);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoVeiculo")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime horaHistorico)
        {
            return _servico.CarregarHistoricoVeiculo(codigoVeiculo, horaHistorico, null);
        }


        [HttpGet]
        [ActionName("CarregarDemandasPorEntidade")]
        public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, TipoForma tipoForma, int codigoEmpresa)
        {
            return _servico.CarregarDemandasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTarefasPorEntidade")]
        public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, TipoForma tipoForma, int codigoEmpresa)
        {
            return _servico.CarregarTarefasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarDemandasPorCodigo")]
        public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(string codigos, int codigoEmpresa)
        {
            List<int> lista = new List<int>();

            // Same semicolon parsing as CarregarUltimaPosicaoListaVeiculos: empty items are
            // skipped.
            foreach (string item in codigos.Split(';'))
            {
                if (item != "")
                    lista.Add(Convert.ToInt32(item));
            }

            return _servico.CarregarDemandasPorCodigo(lista, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTarefasPorCodigo")]
        public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(string codigos, int codigoEmpresa)
        {
            List<int> lista = new List<int>();

            // Demand and task codes share the same semicolon format.
            foreach (string item in codigos.Split(';'))
            {
                if (item != "")
                    lista.Add(Convert.ToInt32(item));
            }

            return _servico.CarregarTarefasPorCodigo(lista, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarDescricaoTabelaVerticalEvento")]
        public string CarregarDescricaoTabelaVerticalEvento(int codigoEmpresa, TabelasDemandaTarefa tipoTabela, string nomeCampo, int codigoGrupo)
        {
            string descricao = "";

            // Only a table whose Descricao() text is "TB_TIPOSERVICO" or "TB_SUBTIPOSERVICO" is
            // searched, each with its own entity type. Any other table returns the empty string.
            if (tipoTabela.Descricao().Equals("TB_TIPOSERVICO"))
            {
                // Loads the whole vertical table for the company, with nomeCampo passed through,
                // and filters it in memory by CodigoGrupo. The first match's Descricao is
                // returned; with no match the empty string stays.
                var listTiposCache = _servico.CarregarTabelaVertical<TipoServico>(codigoEmpresa, tipoTabela, nomeCampo)
               .ToList().Where(a => a.CodigoGrupo == codigoGrupo).ToList();

                if (listTiposCache != null && listTiposCache.Count() > 0)
                    descricao = listTiposCache.FirstOrDefault().Descricao;
            }
            else if (tipoTabela.Descricao().Equals("TB_SUBTIPOSERVICO"))
            {
                var listTiposCache = _servico.CarregarTabelaVertical<SubTipoServico>(codigoEmpresa, tipoTabela, nomeCampo)
               .ToList().Where(a => a.CodigoGrupo == codigoGrupo).ToList();

                if (listTiposCache != null && listTiposCache.Count() > 0)
                    descricao = listTiposCache.FirstOrDefault().Descricao;
            }

            return descricao;
        }

        [HttpGet]
        [ActionName("CarregarApontamentosDemanda")]
        public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarApontamentosDemanda(codigoDemanda, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarColaboradoresDemanda")]
        public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            return _servico.CarregarColaboradoresDemanda(codigoDemanda);
        }

        [HttpGet]
        [ActionName("CarregarColaboradoresTarefa")]
        public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarColaboradoresTarefa(codigoTarefa, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarColaboradores")]
        public IEnumerable<Colaborador> CarregarColaboradores(int codigoEmpresa)
        {
            return _servico.CarregarColaboradorEmCache(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarTarefa")]
        public Tarefa CarregarTarefa(int codigo) => _servico.CarregarTarefa(codigo);

        [HttpGet]
        [ActionName("CarregarDemanda")]
        public Demanda CarregarDemanda(int codigo) => _servico.CarregarDemanda(codigo);

        [HttpGet]
        [ActionName("CarregarGridDemandaPorCodigos")]
        public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, string codigos)
        {
            // Here empty items are not filtered out, so every comma-separated item must be
            // numeric. A trailing comma, as in "4,7,", makes Convert.ToInt32 throw
            // FormatException.
            var codigosConvertidos = codigos.Split(',').Select(x => Convert.ToInt32(x)).ToList();

            return _servico.CarregarGridDemandaPorCodigos(codigoEmpresa, codigosConvertidos);
        }

        [HttpGet]
        [ActionName("CarregarGridTarefaPorCodigos")]
        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, string codigos)
        {
            // Same unfiltered comma parsing as CarregarGridDemandaPorCodigos.
            var codigosConvertidos = codigos.Split(',').Select(x => Convert.ToInt32(x)).ToList();

            return _servico.CarregarGridTarefaPorCodigos(codigoEmpresa, codigosConvertidos);
        }
    }
}
