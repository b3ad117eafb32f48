/*
 * A list of quick-message entities plus a count that is set separately, the same shape as
 * Configuracoes.
 */
using System.Collections.Generic;
using System.Net.Http;
using Contexto.Controle.Entidades;

namespace Dominio.Controle.ObjetoValor
{
    public class MensagensRapidas
    {
        public List<AssistenteOpMensagens> Mensagens { get; set; }
        public int QtdMensagens { get; set; }
    }
}
