using Dominio.EditorRD.Especificacao.Comandos;
using InfraEstrutura.Geral.CQRS.Comando;
using System;

namespace Dominio.EditorRD.Contratos.Dados
{
    /// <summary>
    /// Representa um comando do editor de relatórios diários 
    /// </summary>
    public interface IEditorRDComandoServicoDados : IDisposable
    {
        /// <summary>
        /// grava o historico
        /// </summary>
        IRespostaComando GravarHistoricoRD(AdicionarHistoricoRDComando comando);
        /// <summary>
        /// excluir a rd
        /// </summary>
        IRespostaComando ExcluirRD(ExcluirRDComando comando);
        /// <summary>
        /// recupera a rd original
        /// </summary>
        IRespostaComando RecuperarRdOriginal(RecuperarRdOriginalComando comando);

        /// <summary>
        /// Persists the entries of a manual report.
        /// </summary>
        IRespostaComando SalvarApontamento(ApontamentosComando comando);

        /// <summary>
        /// Inserts or updates a sector setting and returns it with its descriptions filled in.
        /// </summary>
        IRespostaComando SalvarConfiguracao(SalvarConfiguracaoComando comando);

        /// <summary>
        /// Applies a homologation change to a report.
        /// </summary>
        IRespostaComando HomologarRD(HomologarRDComando comando);

        IRespostaComando RecuperarRdOriginalAutomatica(RecuperarRdOriginalAutomaticaComando comando);

        /// <summary>
        /// Applies homologation to several automatic reports in one command.
        /// </summary>
        IRespostaComando HomologarEmMassa(HomologarEmMassaComando comando);

        /// <summary>
        /// Creates or edits a template. A duplicate name returns a failure response.
        /// </summary>
        IRespostaComando SalvarModeloRD(SalvarModeloRDComando comando);

        /// <summary>
        /// Deletes a template and its entries.
        /// </summary>
        IRespostaComando RemoverModeloRD(RemoverModeloRDComando comando);

        /// <summary>
        /// Records the rejection of a report's homologation.
        /// </summary>
        IRespostaComando ReprovarRD(ReprovarRDComando comando);
    }
}
