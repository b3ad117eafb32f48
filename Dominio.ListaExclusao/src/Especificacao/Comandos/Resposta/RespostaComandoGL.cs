/*
 * Result of the application write calls: an error flag with its message, a success message, and
 * the link's ProjetoEnlaceExclusao rows.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Especificacao.Comandos.Resposta
{
    public class RespostaComandoGL
    {
        public bool Erro { get; set; }

        public string MensagemErro { get; set; }

        public string MensagemSucesso { get; set; }

        public List<ProjetoEnlaceExclusao> Lista { get; set; }
    }
}
