/*
 * Carries a list of file strings and a date to be stored against one contestation history entry,
 * identified by CodigoHistoricoContestacao. The constructor keeps the list reference as given.
 */
using System;
using System.Collections.Generic;
using Contexto.Setores.Entidades;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class SalvarArquivoContestacaoComando : InfraEstrutura.Geral.Comando
    {
        public int CodigoHistoricoContestacao { get; set; }

        public List<String> Files { get; set; }

        public DateTime Data { get; set; }


        public SalvarArquivoContestacaoComando(int codigoHistoricoContestacao, List<String> files, DateTime data)
        {
            CodigoHistoricoContestacao = codigoHistoricoContestacao;
            Files = files;
            Data = data;
        }
    }
}
