/*
 * Contract for the application-level exclusion-list queries: the project lines of a project with
 * their links and exclusion entities, and a company's projects as value objects.
 */
using Contexto.Operacao.Entidades;
using Dominio.ListaExclusao.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Contratos.Aplicacao
{
    public interface IListaExclusaoConsultaServico : IDisposable
    {
        IEnumerable<ProjetoLinha> CarregarProjetoLinhasEnlacesComListaExclusaoEntidades(int codigoProjetoFCV);

        IEnumerable<Dominio.ListaExclusao.ObjetoValor.ProjetoFCV> CarregarFCVs(int codigoEmpresa);
    }
}
