/*
 * Reads sector data through the shared _servicoBD and answers two queries. One merges the
 * reference types and client types linked to a set of operations into one list and flags those the
 * given company has configured. The other collects a sector's browser occurrences over the span in
 * which a vehicle carried out that sector. Both methods keep only local state between their steps.
 */
using Contexto.Setores.DB;
using Contexto.Setores.DB.Mapeamentos;
using Contexto.Setores.Entidades;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.T;
using Dominio.Setores.Servicos;
using Dominio.Setores.Servicos.Dados;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dominio.Setores.Enumeradores;
using Dominio.Setores.Excecoes;
using System.Data;
using InfraEstrutura.Geral.Dominio.ObjetoValor;


namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Returns reference-type entries first, then client-type entries, each with Visivel true
        /// and Checked set by the company configuration.
        /// </summary>
        public IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoesCodigos, int codigoEmpresa)
        {
           
            // Keeps only the company's type-reference configuration rows, which decide the Checked
            // flag further down.
            var configsDB = (from ce in _servicoBD.CarregarTodos<EmpresaConfiguracao>().AsQueryable()
                                                    join ctr in _servicoBD.CarregarTodos<EmpresaConfigTipoReferencia>().AsQueryable()
                                                      on ce.Codigo equals ctr.CodigoEmpresaConfig
                                                        select new { ce, ctr }).Where(x => x.ce.CodigoEmpresa == codigoEmpresa).Select(x => (x.ctr)).ToList();

            // Only reference types joined to one of the listed operations and whose Apagado is "F"
            // are kept; an empty operation list therefore yields none.
            var referenciaDB = (from otr in _servicoBD.CarregarTodos<OperacaoTipoReferencia>().AsQueryable()
                                       join rt in _servicoBD.CarregarTodos<ReferenciaTipo>().AsQueryable()
                                       on otr.CodigoTipoReferencias equals rt.Codigo
                                       where listaOperacoesCodigos.Contains(otr.CodigoOperacoes) && rt.Apagado == "F"
                                       select new TiposReferencias
                                       {
                                           Codigo = rt.Codigo,
                                           Descricao = rt.Descricao,
                                           Checked = false,
                                           Visivel = true,
                                           TipoReferencia = TipoReferencia.Referencia
                                       }).Distinct().ToList();


           
            // Same filter as the reference query, applied to client types and tagged Cliente so
            // the two kinds can be told apart after merging.
            var clienteDB = (from otc in _servicoBD.CarregarTodos<OperacaoTipoCliente>().AsQueryable()
                             join ct in _servicoBD.CarregarTodos<ClienteTipo>().AsQueryable()
                                 on otc.CodigoTiposClientes equals ct.Codigo
                             where listaOperacoesCodigos.Contains(otc.CodigoOperacoes) && ct.Apagado.Equals("F")                             
                             select new TiposReferencias
                             {
                                 Codigo = ct.Codigo,
                                 Descricao = ct.Descricao,
                                 Checked = false,
                                 Visivel = true,
                                 TipoReferencia = TipoReferencia.Cliente
                                 
                             }).Distinct().ToList();

            // Client entries are appended after reference entries, and the same Codigo may appear
            // once in each kind.
            referenciaDB.AddRange(clienteDB);

            referenciaDB.ForEach(x => {
                var tipo = x.TipoReferencia.GetEnumDescription();
                // Matching needs both the code and the type string, so Codigo 5 tagged Cliente is
                // checked only by a row with CodigoTipoReferencia 5 whose Tipo equals Cliente's
                // enum description, not by Referencia's.
                x.Checked = configsDB.Any(y => x.Codigo == y.CodigoTipoReferencia && tipo.Equals(y.Tipo)); 
            });


            return referenciaDB;
        }

        public IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo)
        {
            var setorCumprimentoBD = _servicoBD.CarregarPorCodigo<SetorCumprimento>(codigoSetorCumprimento);
            var setorRealizadoBD = _servicoBD.CarregarPorEspecificacoes<SetorRealizado>(SetoresEspecificacao.CarregarSetorRealizadoPorSetorCumprimento(codigoSetorCumprimento, codigoVeiculo)).ToList();
            // The window runs from the earliest start to the latest end across all realized
            // records, so runs from 08:00 to 09:00 and from 10:00 to 11:30 give 08:00 to 11:30,
            // gap included.
            var DataHoraInicio = setorRealizadoBD.Min(x => x.DataHoraInicio); var DataHoraFim = setorRealizadoBD.Max(x => x.DataHoraFim);            
            // Occurrences are looked up by the sector's CodigoSetor rather than by the fulfilment
            // code, and OcorrenciaNavegadorFoto is passed along as a second selector.
            return _servicoBD.CarregarPorEspecificacoes<OcorrenciaNavegador>(SetoresEspecificacao.CarregarOcorrenciasNavegador(setorCumprimentoBD.CodigoSetor, DataHoraInicio, DataHoraFim), x => x.OcorrenciaNavegadorFoto);
        }
    }
}
