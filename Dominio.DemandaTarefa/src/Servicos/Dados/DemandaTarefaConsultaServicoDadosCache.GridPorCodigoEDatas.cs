/*
 * Turns raw task and demand rows from the wrapped `_servico` into grid objects. It fills in
 * readable descriptions by matching each row's codes against per-company lists from this class's
 * `Carregar...EmCache` helpers. Each description is the first list entry whose `CodigoGrupo`
 * equals the row's code, or an empty string when nothing matches. The two date-range queries hand
 * their raw results, with the company code, to `CarregarDemandas` for the same kind of conversion,
 * while `CarregarDemanda` returns the inner service's entity unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura.Geral.Caches;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region Métodos públicos

        /// <summary>
        /// Returns null when the inner service finds no task for this code and company, so callers
        /// must null-check; otherwise every code field is copied and each matching description is
        /// added beside it.
        /// </summary>
        public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            var tarefa = _servico.CarregarGridTarefaPorCodigo(codigoTarefa, codigoEmpresa);
            if (tarefa == null)
                return null;

            // Each lookup asks the cache helper for the company's full list and takes the first
            // match, so duplicate group codes in a list resolve to whichever entry comes first.
            var macroSetor = CarregarMacroSetoresEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == tarefa.CodigoMacroSetor).FirstOrDefault();
            var setor = CarregarSetoresEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == tarefa.CodigoSetor).FirstOrDefault();
            var regiao = CarregarRegioesEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == tarefa.CodigoRegiao).FirstOrDefault();
            var bairro = CarregarBairrosEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == tarefa.CodigoBairro).FirstOrDefault();
            // The fiscal list is materialised and checked with `Count` rather than
            // null-propagated, but the outcome is the same as the other lookups: the first match's
            // description, or an empty string.
            var fiscal = CarregarFiscaisEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == tarefa.CodigoFiscal).ToList();
            var equipe = CarregarEquipesEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == tarefa.CodigoEquipe).FirstOrDefault();

            // Status, scheduling status, appointment count and start/end times are copied
            // unchanged from the raw task; only the five descriptions come from the cached lists.
            return new GridTarefa
            {
                Codigo = tarefa.Codigo,
                CodigoMacroSetor = tarefa.CodigoMacroSetor,
                MacroSetor = macroSetor?.Descricao ?? "",
                CodigoSetor = tarefa.CodigoSetor,
                Setor = setor?.Descricao ?? "",
                CodigoRegiao = tarefa.CodigoRegiao,
                Regiao = regiao?.Descricao ?? "",
                CodigoBairro = tarefa.CodigoBairro,
                Bairro = bairro?.Descricao ?? "",
                CodigoFiscal = tarefa.CodigoFiscal,
                Fiscal = fiscal.Count > 0 ? fiscal.FirstOrDefault().Descricao : "",
                Status = tarefa.Status,
                NomeStatus = tarefa.NomeStatus,
                CodigoEquipe = tarefa.CodigoEquipe,
                Equipe = equipe?.Descricao ?? "",
                QuantidadeApontamentos = tarefa.QuantidadeApontamentos,
                StatusAgendamento = tarefa.StatusAgendamento,
                DataHoraInicio = tarefa.DataHoraInicio,
                DataHoraFim = tarefa.DataHoraFim,
                CodigoEmpresa = tarefa.CodigoEmpresa,
            };
        }

        /// <summary>
        /// Works like `CarregarGridTarefaPorCodigo`, returning null for an unknown demand. It adds
        /// lookups for service type and subtype and maps the demand's contact, location and date
        /// fields.
        /// </summary>
        public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            var demanda = _servico.CarregarGridDemandaPorCodigo(codigoDemanda, codigoEmpresa);
            if (demanda == null)
                return null;

            var macroSetor = CarregarMacroSetoresEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoMacroSetor).FirstOrDefault();
            var setor = CarregarSetoresEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoSetor).FirstOrDefault();
            var regiao = CarregarRegioesEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoRegiao).FirstOrDefault();
            var bairro = CarregarBairrosEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoBairro).FirstOrDefault();
            var tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoTipoServico).FirstOrDefault();
            var subtipoServico = CarregarSubTiposServicosEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoSubTipoServico).FirstOrDefault();
            var fiscal = CarregarFiscaisEmCache(codigoEmpresa).Where(a => a.CodigoGrupo == demanda.CodigoFiscal).ToList();

            // `TipoServico` always joins the type and subtype descriptions with ", ", even when
            // one is missing. For example, type "A" with no subtype gives "A, ", and neither gives
            // ", ". `Operacao` repeats the type description alone. An `Origem` of exactly "S"
            // becomes "Sala de Monitoramento" and any other value becomes "Responsável".
            return new GridDemanda
            {
                Codigo = demanda.Codigo, 
                CodigoMacroSetor = demanda.CodigoMacroSetor, 
                MacroSetor = macroSetor?.Descricao ?? "",
                CodigoSetor = demanda.CodigoSetor,
                Setor = setor?.Descricao ?? "",
                CodigoRegiao = demanda.CodigoRegiao,
                Regiao = regiao?.Descricao ?? "",
                CodigoBairro = demanda.CodigoBairro,
                Bairro = bairro?.Descricao ?? "",
                CodigoFiscal = demanda.CodigoFiscal,
                Fiscal = fiscal.Count > 0 ? fiscal.FirstOrDefault().Descricao : "",
                CodigoTipoServico = demanda.CodigoTipoServico,
                CodigoSubTipoServico = demanda.CodigoSubTipoServico,
                TipoServico = (tiposServicos?.Descricao ?? "") + ", " + (subtipoServico?.Descricao ?? ""),
                Operacao = tiposServicos?.Descricao ?? "",
                SubTipoServico = subtipoServico?.Descricao ?? "",
                NomeSolicitante = demanda.NomeSolicitante,
                EmailSolicitante = demanda.EmailSolicitante,
                TelefoneSolicitante = demanda.TelefoneSolicitante, 
                Observacao = demanda.Observacao, 
                DataAbertura = demanda.DataAbertura, 
                DataFechamento = demanda.DataFechamento, 
                Prioridade = demanda.Prioridade, 
                Latitude = demanda.Latitude, 
                Longitude = demanda.Longitude, 
                Endereco = demanda.Endereco, 
                Status = demanda.Status, 
                Origem = demanda.Origem.Equals("S")? "Sala de Monitoramento" : "Responsável", 
                CodigoResponsavel = demanda.CodigoResponsavel, 
                ResponsavelAbertura = demanda.ResponsavelAbertura, 
                CodigoEmpresa = demanda.CodigoEmpresa,
                Apontamentos = demanda.Apontamentos,
                QuantidadeApontamentos = demanda.QuantidadeApontamentos
            };
        }

        /// <summary>
        /// Pass-through: the entity comes straight from the inner service, with no cache lookups or
        /// description mapping.
        /// </summary>
        public Demanda CarregarDemanda(int codigoDemanda)
        {
            return _servico.CarregarDemanda(codigoDemanda);  
        }

        public IEnumerable<GridDemanda> CarregarDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // The company and date bounds are forwarded as given; how the range is bounded is
            // decided by the inner service.
            var consulta = _servico.CarregarDemandasPorDataAbertura(codigoEmpresa, dataInicial, dataFinal);
            // `CarregarDemandas` needs the company code again so that it can resolve descriptions
            // against that company's cached lists.
            return CarregarDemandas(codigoEmpresa, consulta);
        }

        public IEnumerable<GridDemanda> CarregarDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // Same flow as the opening-date query, but the inner service filters on the closing
            // date instead.
            var consulta = _servico.CarregarDemandasPorDataTermino(codigoEmpresa, dataInicial, dataFinal);
            return CarregarDemandas(codigoEmpresa, consulta);
        }
        #endregion
    }
}
