/*
 * Builds display rows for a company's demands by taking the records returned by the wrapped
 * `_servico` and filling in descriptions from lookup lists loaded by the `Carregar...EmCache`
 * helpers for the same company. Each demand is matched by code against the `CodigoGrupo` of
 * macro-sectors, sectors, regions, neighborhoods, service types, service subtypes and inspectors.
 * The joined result is copied into new `GridDemanda` objects and materialized as a list.
 */
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura.Cache;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Returns one row per matching combination, in the order of the demands from `_servico`.
        /// The given codes are passed through unchanged, and no filtering beyond the joins is done
        /// here.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> listaCodigos, int codigoEmpresa)
        {
            // Raw demands come first from the wrapped service. The remaining calls only supply the
            // lookup data used to translate their codes into text.
            IEnumerable<GridDemanda> listaDemanda = _servico.CarregarDemandasPorCodigo(listaCodigos, codigoEmpresa);
            // All seven lookup lists are keyed by the same `codigoEmpresa` as the demand query, so
            // codes are resolved within that company's data.
            IEnumerable<MacroSetor> listaMacroSetor = CarregarMacroSetoresEmCache(codigoEmpresa);
            IEnumerable<Setor> listaSetor = CarregarSetoresEmCache(codigoEmpresa);
            IEnumerable<Regiao> listaRegiao = CarregarRegioesEmCache(codigoEmpresa);
            IEnumerable<Bairro> listaBairro = CarregarBairrosEmCache(codigoEmpresa);
            IEnumerable<TipoServico> listaTipoServico = CarregarTiposServicosEmCache(codigoEmpresa);
            IEnumerable<SubTipoServico> listaSubTipoServico = CarregarSubTiposServicosEmCache(codigoEmpresa);
            IEnumerable<Fiscal> listaFiscal = CarregarFiscaisEmCache(codigoEmpresa);

            // Every join except the inspector join is an inner join. A demand whose macro-sector,
            // sector, region, neighborhood, service type or subtype code has no match is dropped
            // from the result. A duplicated `CodigoGrupo` in a lookup list yields one row per
            // duplicate. Inspectors are left-joined through `DefaultIfEmpty`, so a demand with
            // `CodigoFiscal` 7 and no inspector coded 7 is kept with `fiscal` null.
            List<GridDemanda> listaGridDemanda = (from demanda in listaDemanda
                                                  join macro in listaMacroSetor on demanda.CodigoMacroSetor equals macro.CodigoGrupo
                                                  join setor in listaSetor on demanda.CodigoSetor equals setor.CodigoGrupo
                                                  join regiao in listaRegiao on demanda.CodigoRegiao equals regiao.CodigoGrupo
                                                  join bairro in listaBairro on demanda.CodigoBairro equals bairro.CodigoGrupo
                                                  join tipoServico in listaTipoServico on demanda.CodigoTipoServico equals tipoServico.CodigoGrupo
                                                  join subTipoServico in listaSubTipoServico on demanda.CodigoSubTipoServico equals subTipoServico.CodigoGrupo
                                                  join fiscal in listaFiscal on demanda.CodigoFiscal equals fiscal.CodigoGrupo into fLeftJoin
                                                  from fiscal in fLeftJoin.DefaultIfEmpty()
                                                  select new GridDemanda()
                                                  {
                                                      // Codes and demand data are copied as they are, and
                                                      // descriptions come from the joined lookups. A null
                                                      // inspector gives an empty `Fiscal`. `TipoServico`
                                                      // joins type and subtype descriptions with ", ", so
                                                      // "A" and "B" give "A, B". `Origem` "S" becomes
                                                      // "Sala de Monitoramento" and any other value
                                                      // becomes "Responsável". `Origem.Equals` is called
                                                      // on the value itself, so a null `Origem` throws.
                                                      Codigo = demanda.Codigo,
                                                      CodigoMacroSetor = demanda.CodigoMacroSetor,
                                                      MacroSetor = macro.Descricao,
                                                      CodigoSetor = demanda.CodigoSetor,
                                                      Setor = setor.Descricao,
                                                      CodigoRegiao = demanda.CodigoRegiao,
                                                      Regiao = regiao.Descricao,
                                                      CodigoBairro = demanda.CodigoBairro,
                                                      Bairro = bairro.Descricao,
                                                      CodigoFiscal = demanda.CodigoFiscal,
                                                      Fiscal = fiscal != null ? fiscal.Descricao : "",
                                                      CodigoTipoServico = demanda.CodigoTipoServico,
                                                      CodigoSubTipoServico = demanda.CodigoSubTipoServico,
                                                      TipoServico = tipoServico.Descricao + ", " + subTipoServico.Descricao,
                                                      Operacao = tipoServico.Descricao,
                                                      SubTipoServico = subTipoServico.Descricao,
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
                                                      Origem = demanda.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável",
                                                      CodigoResponsavel = demanda.CodigoResponsavel,
                                                      ResponsavelAbertura = demanda.ResponsavelAbertura,
                                                      CodigoEmpresa = demanda.CodigoEmpresa,
                                                      Apontamentos = demanda.Apontamentos,
                                                      QuantidadeApontamentos = demanda.QuantidadeApontamentos,
                                                      Colaboradores = demanda.Colaboradores
                                                  }
                                                     ).ToList();

            // `ToList` has already run the whole query, so the caller gets a fixed list that does
            // not re-evaluate the joins or reload lookups.
            return listaGridDemanda;
        }
    }
}
