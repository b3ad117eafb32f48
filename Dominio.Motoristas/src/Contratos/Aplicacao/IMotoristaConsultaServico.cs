/*
 * Declares the application-level reads for driver convocações. These cover listing them per
 * company and user, loading a company's convocação configuration, filtered searches, the alarm
 * types offered for selection, one convocação for a report, and a convocação's alarms and
 * attachments. The service extends IDisposable, so callers should dispose it when done.
 */
using System.Collections.Generic;
using Contexto.Motoristas.Entidades;
using Contexto.Motoristas.Projecoes.Avisos;
using Contexto.Motoristas.Projecoes.Detalhamentos;
using Contexto.Motoristas.Projecoes.Relatorios;
using Dominio.Comum.ObjetoValor;
using Dominio.Motoristas.ObjetoValor;
using System;
using System.Web.Http.OData;

namespace Dominio.Motoristas.Contratos.Aplicacao
{
    public interface IMotoristaConsultaServico : IDisposable
    {
        IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigoUsuario);
        IEnumerable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(int codigoEmpresa);
        ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa);
        GeralFiltroConvocacao CarregarConvocacoesFiltro(FiltroConvocacao filtro);
        IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa);
        ConvocacaoMotoristaOV GerarRelatorio(int codigoConvocacao, int codigoEmpresa);
        IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao);
        IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao);
    }
}
