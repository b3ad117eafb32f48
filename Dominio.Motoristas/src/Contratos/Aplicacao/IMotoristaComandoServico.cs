/*
 * Declares the application-level write operations on driver convocações: editing, finalizing,
 * invalidating and reactivating one, changing the convocação configuration, choosing which alarm
 * types may lead to a convocação, and saving or deleting attachments. Every operation returns a
 * RespostaComando carrying success, messages or the affected object. Edit, finalize, invalidate
 * and reactivate also take the acting user's code.
 */
using System.Collections.Generic;
using Contexto.Motoristas.Entidades;
using Contexto.Motoristas.Projecoes.Avisos;
using Contexto.Motoristas.Projecoes.Avisos.Enumeradores;
using Contexto.Motoristas.Projecoes.Detalhamentos;
using Contexto.Motoristas.Projecoes.Relatorios;
using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Web.Http.OData;
using Dominio.Comum.ObjetoValor;

namespace Dominio.Motoristas.Contratos.Aplicacao
{
    public interface IMotoristaComandoServico
    {
        RespostaComando SalvarEdicaoConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario);
        RespostaComando SalvarAlteracaoConfiguracaoConvocacao(ConfiguracaoConvocacao configuracao);
        RespostaComando FinalizarConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario);
        RespostaComando InvalidarConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario);
        RespostaComando SalvarAlarmesPassiveisConvocacao(int codigoUsuario, IEnumerable<ItemSelecionavel> listaAlarmes);
        RespostaComando ReativarConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario);
        RespostaComando SalvarAnexosConvocacao(IEnumerable<AnexoConvocacao> anexos);
        RespostaComando DeletaAnexoConvocacao(int codigo);
    }
}
