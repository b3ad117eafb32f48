/*
 * Requests recovery of the original RD for one manual sector record, with the user's code and
 * name; all three values come from the constructor.
 */
using InfraEstrutura.Geral;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class RecuperarRdOriginalComando : Comando
    {
        public int CodigoSetorManual { get; set; }

        public int CodigoUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public RecuperarRdOriginalComando(int codigoSetorManual, int codigoUsuario, string nomeUsuario)
        {
            CodigoUsuario = codigoUsuario;
            CodigoSetorManual = codigoSetorManual;
            NomeUsuario = nomeUsuario;
        }
    }
}
