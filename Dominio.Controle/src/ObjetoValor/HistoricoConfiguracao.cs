/*
 * One entry in a configuration's change history: who made the change, when, and what changed, plus
 * the date as day/month/year hours:minutes text.
 */
namespace Dominio.Controle.ObjetoValor
{
    using System;

    public class HistoricoConfiguracao
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime Data { get; set; }
        public string NomeUsuario { get; set; }
        public string Alteracao { get; set; }
        public string DataFormatada { get { return Data.ToString("dd/MM/yyyy HH:mm"); } }
    }
}
