/*
 * Groups message status entries into a read list and a received list. Each entry carries its own
 * code, the message code, a driver text and an optional timestamp.
 */
using System;
using System.Collections.Generic;

namespace Dominio.ChatWeb.ObjetoValor
{
    public class MensagensStatusWeb
    {
        /// <summary>
        /// Both lists are created here, so a new instance starts with empty, non-null lists.
        /// </summary>
        public MensagensStatusWeb()
        {
            Lidas = new List<MensagensStatusWebConteudo>();
            Recebidas = new List<MensagensStatusWebConteudo>();
        }
        public List<MensagensStatusWebConteudo> Lidas { get; set; }
        public List<MensagensStatusWebConteudo> Recebidas { get; set; }
    }

    public class MensagensStatusWebConteudo
    {
        public int Codigo { get; set; }
        public int CodigoMensagem { get; set; }
        public string Motorista { get; set; }
        public DateTime? DataHora { get; set; }
    }
}
