/*
 * Replaces the ConfiguracaoAppScript rows of one application with the command's list: every row
 * found for CodigoApp is removed, and then each script in comando.Scripts is added. The command's
 * list is returned as Resposta, so a null Scripts leaves the application with no scripts and
 * returns null.
 */
using Contexto.Controle.DB;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Dominio.Controle.Especificacao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarScriptsManipulacaoComando : ManipuladorComandoGenerico<SalvarScriptsComando, ContextoControle>
    {
        /// <summary>
        /// Unlike the two other save handlers, this one passes RepositorioTipoComandoTransacao.Nao
        /// to the base.
        /// </summary>
        public SalvarScriptsManipulacaoComando(IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto) : base(contexto, RepositorioTipoComandoTransacao.Nao, System.Transactions.IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarScriptsComando comando)
        {
            // Removal happens before adding. The command's scripts are added as given, with
            // whatever CodigoApp they carry, since this method does not set it.
            var configuracaoAppTVScript = this.Repositorio.CarregarPorEspecificacoes<ConfiguracaoAppScript>(ControleEspecificacao.CarregarScriptsPorCodigoApp(comando.CodigoApp)).ToList();

            if (configuracaoAppTVScript != null)
                configuracaoAppTVScript.ForEach(x =>
                {
                    this.Repositorio.Remover(x);
                });

            if (comando.Scripts != null)
                comando.Scripts.ForEach(s =>
                {
                    this.Repositorio.Adicionar(s);
                });

            return new RespostaComandoGenerico<List<ConfiguracaoAppScript>> { IsSucesso = true, Resposta = comando.Scripts };
        }
    }
}
