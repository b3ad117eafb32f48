/*
 * Declares the data-level command contract of the sectors domain. Each operation receives one
 * command object from Dominio.Setores.Especificacao.Comandos and returns a RespostaComando, or a
 * RespostaComandoGenerico<string> for reprocessing.
 */
using Dominio.Setores.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral.CQRS.Comando;
using System;

namespace Dominio.Setores.Contratos.Dados
{
    /// <summary>
    /// The operations mirror those of ISetoresComandoServico except the alarm lock and unlock
    /// methods, which have no counterpart here; the parameters each application method takes are
    /// grouped into one command type.
    /// </summary>
    public interface ISetoresComandoServicoDados : IDisposable
    {

        RespostaComando TratarAlarmes(TratarAlarmeComando comando);
        RespostaComando EditarAlarmes(EditarAlarmeComando comando);
        RespostaComando SalvarContestacao(SalvarContestacaoComando comando);
        RespostaComando ResponderContestacao(ResponderContestacaoComando comando);
        RespostaComando SalvarArquivoContestacao(SalvarArquivoContestacaoComando comando);
        RespostaComando EditarContestacao(EditarContestacaoComando comando);
        RespostaComando FinalizarContestacao(FinalizarContestacaoComando comando);
        RespostaComando SalvarOcorrencia(SalvarOcorrenciaComando comando);
        RespostaComando SalvarJustificativa(SalvarJustificativaComando comando);
        /// <summary>
        /// Takes the same ReprocessarSetorComando type that the application interface already
        /// accepts directly.
        /// </summary>
        RespostaComandoGenerico<string> ReprocessarSetores(ReprocessarSetorComando comando);
        RespostaComando ExcluirJustificativa(ExcluirJustificativaComando comando);
        RespostaComando SalvarEmpresaConfiguracao(SalvarEmpresaConfiguracaoComando comando);
        RespostaComando SalvarArquivoJustificativa(SalvarArquivoJustificativaComando comando);
        RespostaComando ReabrirContestacao(ReabrirContestacaoComando comando);
        RespostaComando HomologarRD(HomologarRDComando comando);
        RespostaComando SalvarEdicaoPacmans(SalvarEdicaoPacmansComando comando);
        RespostaComando AprovarContestacaoSetores(AprovarContestacaoSetoresComando comando);
    }
}
