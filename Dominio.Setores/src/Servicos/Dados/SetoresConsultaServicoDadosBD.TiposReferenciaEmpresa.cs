/*
 * Loads a company's reference-type configuration rows and splits their codes into two lists, one
 * for client types and one for reference types, according to each row's Tipo text.
 */
namespace Dominio.Setores.Servicos.Dados
{
    using AutoMapper;
    using Contexto.Comum.Contexto;
    using Contexto.Setores.Contexto;
    using Contexto.Setores.Entidades;
    using Dominio.Comum.Interfaces.Dados;
    using Dominio.Comum.ObjetoValor;
    using Dominio.Geral.Entidades;
    using Dominio.Geral.ObjetoValor;
    using Dominio.Setores.Consultas;
    using Dominio.Setores.Consultas.Filtros;
    using Dominio.Setores.Contratos.Dados;
    using Dominio.Setores.Servicos.Integracao.RecalculoSetores;
    using Enumeradores;
    using InfraEstrutura.Geral;
    using ObjetoValor;
    using ObjetoValor.Consulta;
    using ObjetoValor.Eventos;
    using System.Data.Entity;
    using System.Linq;
    using System.Transactions;
    using System.Data;

    /// <summary>
    /// Servicos de dados - SetoresConsulta.
    /// </summary>
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados
    {
        #region Metodos Dapper

        /// <summary>
        /// Lista de tipos de referência.
        /// </summary>
        /// <returns>Lista de tipos de referência.</returns>
        ReferenciaForma ISetoresConsultaServicoDados.ListarTiposReferencia(int codigoEmpresa)
        {
            // One query loads every row for the company into memory, so both filters below run
            // over the same in-memory list instead of querying the database twice.
            var tbEmpresaConfigTipoReferencia = this.ContextoGerenciadorSetores.Set<EmpresaConfigTipoReferencia>().Where(x => x.CodigoEmpresa == codigoEmpresa).ToList();

            // Tipo is matched against each enum value's description text, not its name or number.
            // Rows matching neither value are dropped, duplicate codes are kept, and a company
            // with no rows gets two empty lists.
            return new ReferenciaForma()
            {
                Clientes = tbEmpresaConfigTipoReferencia
                    .Where(x => x.Tipo == Enumeradores.TipoReferencia.Cliente.GetEnumDescription())
                    .Select(x => x.CodigoTipoReferencia).ToList(),
                ReferenciasForma = tbEmpresaConfigTipoReferencia
                    .Where(x => x.Tipo == Enumeradores.TipoReferencia.Referencia.GetEnumDescription())
                    .Select(x => x.CodigoTipoReferencia).ToList(),
            };
        }

        #endregion

    }
}
