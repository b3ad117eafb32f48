/*
 * Command payload for saving a message, holding the Mensagem and a list of strings named
 * MatriculasMotoristas; both are stored exactly as passed, null included.
 */
using InfraEstrutura.Geral;
using Contexto.ChatWeb.Entidades;
using System.Collections.Generic;

namespace Dominio.ChatWeb.Comandos
{
    public class SalvarMensagemComando : Comando
    {
        public Mensagem Mensagem { get; set; }
        public List<string> MatriculasMotoristas { get; set; }

        public SalvarMensagemComando(Mensagem mensagem, List<string> MatriculasMotoristas)
        {
            Mensagem = mensagem;
            this.MatriculasMotoristas = MatriculasMotoristas;
        }
    }
}
