/*
 * Carries a list of ConfiguracaoAppScript entities with the application code they belong to. The
 * list reference is kept, not copied, so later changes the caller makes to it are seen here.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class SalvarScriptsComando : Comando
    {
        public List<ConfiguracaoAppScript> Scripts { get; set; }

        public int CodigoApp { get; set; }
     
        public SalvarScriptsComando(List<ConfiguracaoAppScript> scripts, int codigoApp)
        {
            this.Scripts = scripts;
            this.CodigoApp = codigoApp;
        }
    }
}
