using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.Comando;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.Contratos.Aplicacao
{
    /// <summary>
    /// Representa um comando do editor de relatórios diários 
    /// </summary>
    public interface IEditorRDComandoServico : IDisposable
    {
        /// <summary>
        /// Excluir RD
        /// </summary>
        IRespostaComando ExcluirRD(int codigoSetorManual, int codigoUsuario);
        /// <summary>
        /// Recuperar RD Original
        /// </summary>
        IRespostaComando RecuperarRdOriginal(int codigoSetorManual, int codigoUsuario, string nomeUsuario);

        /// <summary>
        /// Saves the entries of a manual report for the given company and user.
        /// </summary>
        IRespostaComando SalvarApontamento(RDSetorManual apontamento, int codigoEmpresa, int codigoUsuario, string nomeUsuario);
        /// <summary>
        /// Gravar a configuração dos setores automaticos por setor manual
        /// </summary>
        IRespostaComando SalvarConfiguracao(ConfiguracaoRD config);

        /// <summary>
        /// Sets or clears homologation of a report. The origin tells which kind of report the code
        /// refers to.
        /// </summary>
        IRespostaComando HomologarRD(int codigo, TipoOrigem origem, bool homologado, int codigoUsuario, string nomeUsuario);
        /// <summary>
        /// Recuperar RD Original Automatica = operacao por operacao
        /// </summary>
        IRespostaComando RecuperarRdOriginalAutomatica(int codigoSetorRealizado, int codigoUsuario, string nomeUsuario);
        /// <summary>
        /// Realizar homologação em massa para RD Automatica
        /// </summary>
        IRespostaComando HomologarEmMassa(List<RDHomolog> rds, int codigoUsuario, string nomeUsuario);
        /// <summary>
        /// Tela de listagem modelo RD
        /// </summary>
        IRespostaComando SalvarModeloRD(ObjetoValor.ModeloRDEdicao modelo);

        /// <summary>
        /// Removes a template together with all its entries.
        /// </summary>
        IRespostaComando RemoverModeloRD(int codigoModeloRd);
        /// <summary>
        /// Reprova a homologação da RD Manual e Automatica
        /// </summary>
        IRespostaComando ReprovarRD(int codigo, TipoOrigem origem, bool reprovado, int codigoUsuario, string nomeDoUsuario, bool homologado);



    }
}
