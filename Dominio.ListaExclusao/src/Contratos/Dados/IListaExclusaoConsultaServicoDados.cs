/*
 * Data-layer query contract that returns entities from Contexto.Operacao.Entidades, including raw
 * Projeto rows where the application contract exposes value objects.
 */
using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Contratos.Dados
{
    public interface IListaExclusaoConsultaServicoDados : IDisposable
    {
        IEnumerable<ProjetoLinha> CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(int codigoProjetoFCV);

        IEnumerable<Projeto> CarregarProjetosFCV(int codigoEmpresa);
    }
}
