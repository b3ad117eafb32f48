using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Comando que será utilizado para responder uma contestação
    /// </summary>
    public class ResponderContestacaoComando : Comando
    {
        /// <summary>
        /// These are the stretches of route the answer refers to. Files lists the attachments sent
        /// with it, and Justificativa is a justification code, not an entity.
        /// </summary>
        public List<TrechoContestacao> Trechos { get; set; }
        public String Observacao { get; set; }
        public int CodigoContestacao { get; set; }
        public int CodigoUsuario { get; set; }
        public List<String> Files { get; set; }
        public int Justificativa { get; set; }
        public DateTime Data { get; set; }
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Construtor da classe do comando de resposta da contestação
        /// </summary>        
        /// <param name="codigoContestacao">Código da contestação</param>        
        /// <param name="observacao">Observação realizada na resposta da contestação</param>        
        /// <param name="codigoUsuario">Código do usuário</param>        
        public ResponderContestacaoComando(List<TrechoContestacao> trechos, String observacao, int codigoUsuario, int codigoEmpresa, int codigoContestacao, List<String> files, int justificativa, DateTime data)
        {
            Trechos = trechos;
            Observacao = observacao;
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
            CodigoContestacao = codigoContestacao;
            Files = files;
            Justificativa = justificativa;
            Data = data;
        }
    }
}
