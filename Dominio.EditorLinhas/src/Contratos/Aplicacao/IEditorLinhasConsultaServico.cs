/*
 * Application-side read contract for a company's lines, terminals, stops, links and parameters,
 * and for a vehicle's history over a date range. It returns value objects such as LinhaOV and
 * TerminalOV where the data-layer query contract returns entities.
 */
using Dominio.EditorLinhas.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.EditorLinhas.Contratos.Aplicacao
{
    public interface IEditorLinhasConsultaServico : IDisposable
    {
        IEnumerable<LinhaOV> CarregarLinhas(int codigoEmpresa);

        LinhaOV CarregarLinhaPorCodigo(int codigoEmpresa, int codigoLinha);

        IEnumerable<TerminalOV> CarregarTerminais(int codigoEmpresa);

        IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha);

        /// <summary>
        /// Unlike the company-only overload, which yields a sequence, this company-and-line
        /// overload yields a single TerminalOV.
        /// </summary>
        TerminalOV CarregarTerminais(int codigoEmpresa, int codigoLinha);

        List<LinhaEnlaceOV> CarregarLinhaEnlacePorCodigoLinha(int codigoLinha);        

        EmpresaOV CarregarParametrosEmpresa(int codigoEmpresa);

        IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
    }
}
